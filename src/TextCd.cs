/*
 * Countdown label driven by calls to its own Update. Play shows the starting number, and each
 * frame subtracts elapsed time. Every whole second the number is rounded, recoloured and its
 * fade-and-scale pulse restarted. At zero the label hides itself and raises finished.
 */
using System;

using UnityEngine;
using Holoville.HOTween;

// text倒计时

// 使用样例：实例化 -> 设置 -> 播放 -> 停止

// 注意：如果一直没播放或执行到Stop状态，则一直在递减，不要使用不必要的实例消耗性能
public class TextCd
{
	public TextCd(UILabel label, Vector3 src, Vector3 des)
	{
		this.label = label;

		srcScale = src;
		label.cachedTransform.localScale = src;

		anim = new TweenVar(0f, 1f, 1f);
        anim.easeType = EaseType.EaseInSine;

		desScale = des;

        orginColor = label.color;
	}

    private Color orginColor;
	
	UILabel label;

	// 全局缩放比例变化
	Vector3 srcScale;
	Vector3 desScale;

	TweenVar anim;
	
	float past;
	
	float factor;

    float sec;
    float last;

    bool enabled;

    /// <summary>
    /// 缓动类型
    /// </summary>
    public EaseType ease { set { anim.easeType = value; } }

    /// <summary>
    /// 实时或逻辑时间，现在只有实时时间
    /// </summary>
    public bool isRealTime = true;

    /// <summary>
    /// 时间变色时刻
    /// </summary>
    public int warningSecs = -1;

    /// <summary>
    /// 即将倒计时完成之前改变字体颜色
    /// </summary>
    public Color warningColor = Color.red;

    public void Play(int secs)
    {
        // last holds the number currently shown; the next number is due once sec falls a full
        // second below it.
        last = sec = secs;
        label.text = secs.ToString();
        label.cachedTransform.localScale = srcScale;

        SetVisible(true);

        past = 0;
        enabled = true;
    }

    public void Pause(bool value)
    {
        enabled = !value;
    }

	public void Update()
	{
        if (enabled)
        {
            if (isRealTime)
            {
                // The branch below, using Time.deltaTime, follows Time.timeScale and runs only
                // when isRealTime is false.
                sec -= RealTime.deltaTime;
				past += RealTime.deltaTime;
            }
            else
            {
                sec -= Time.deltaTime;
				past += Time.deltaTime;
            }
			        
			// 状态
			factor = anim.Update(past);
			
            // 透明度
            label.alpha = 1f - factor;
            // 缩放
            label.cachedTransform.localScale = Vector3.Lerp(srcScale, desScale, factor);

            if (last - sec >= 1f)
            {
                // Rounds to the nearest second; for example, one second after Play(3), sec is
                // about 1.98, which gives 2, and reaching 0 stops the countdown.
                int secs = (int)(sec + 0.5f);
                last = secs;
				past = 0;

                // The warning colour applies only when warningSecs is positive; for example, with
                // 3 the label turns red as the countdown reaches 3, 2 and 1.
                if (warningSecs > 0 && last <= warningSecs)
                {
                    label.color = warningColor;
                }
                else
                {
                    label.color = orginColor;
                }

                if (secs < 1)
                {
                    Stop();
                    if (finished != null)
                    {
                        finished();
                    }
                }
                else
                {
                    label.text = secs.ToString();
                }
            }
        }
	}

    public event Action finished;

    public void Stop()
	{
        SetVisible(false);
	}

    private void SetVisible(bool value)
    {
        enabled = value;
        label.cachedGameObject.SetActive(value);
    }
}
