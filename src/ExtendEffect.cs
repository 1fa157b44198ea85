/*
 * Plays a three-phase pop-in effect on a widget. In scales it from a flat start scale up to
 * scaleStart, Stay1 holds it for showTime seconds, and Move slides it from srcPos to desPos while
 * shrinking to scaleEnd and fading out, then raises finished. Each tweened phase takes its
 * duration and ease from the matching TweenParams entry. Play starts the effect, and Hide stops it
 * at any phase.
 */
using System;
using Holoville.HOTween;
using UnityEngine;

[Serializable]
public class TweenParams
{
	public ExtendStep step = ExtendStep.None;
	public float duration;
	public EaseType ease = EaseType.EaseInSine;
}

public class ExtendEffect : MonoBehaviour
{
    public UIWidget widget;
	public float showTime = 1f;
	public float bubbleOutScale = 1.5f;
	Vector3 inSrcScale = new Vector3(10,0,0);
    public Vector2 scaleChange = new Vector2(1, 0.3f);
    private ExtendStep step;
	private TweenVar tween;

	public TweenParams[] tps;

	private Vector3 scaleStart;
	private Vector3 scaleEnd;

	public Vector3 srcPos;
	public Vector3 desPos;

	private float past;
	private float temp;
	private bool isEnd;

	public event Action finished;

	public bool isPlaying
	{
		get
		{
			return step != ExtendStep.None;
		}
	}

	void Awake()
    {
        step = ExtendStep.None;
        tween = new TweenVar(0, 1, 10);
        // With scaleChange (1, 0.3), the widget pops up to scale 1 and shrinks to 0.3 while it
        // moves.
        scaleStart = Vector3.one * scaleChange.x;
        scaleEnd = Vector3.one * scaleChange.y;
    }

    /// <summary>
    /// 开始放大值可视大小的效果
    /// </summary>
    public void Play()
    {
        //设置大小到最开始状态
        widget.alpha = 1;
        widget.cachedTransform.localScale = inSrcScale;
        widget.cachedTransform.localPosition = srcPos;
        past = 0;
        step = ExtendStep.In;

        SetTweenParam(step);
        widget.cachedGameObject.SetActive(true);
    }

	public void Update()
	{
		UpdateState();
	}
	
	/// <summary>
	/// 更新大小变化
	/// </summary>
	void UpdateState()
	{
		switch (step)
		{
			case ExtendStep.In:
				Tweening(ref temp);
				widget.cachedTransform.localScale = Vector3.Lerp(inSrcScale, scaleStart, temp);
				if (isEnd) NextStep();
				break;
			case ExtendStep.Stay1:
				past += Time.deltaTime;
				if (past >= showTime)
				{
					NextStep();
				}
				break;
			case ExtendStep.Move:
				Tweening(ref temp);
				widget.cachedTransform.localPosition = Vector3.Lerp(srcPos, desPos, temp);
				widget.cachedTransform.localScale = Vector3.Lerp(scaleStart, scaleEnd, temp);
				widget.alpha = 1 - temp;
				if (isEnd)
				{
					NextStep();
					if (finished != null)
					{
						finished();
					}
				}
				break;
		}
	}

	void NextStep()
	{
		isEnd = false;
		past = 0;
		// Advances by enum value, so the phases depend on ExtendStep declaring In, Stay1 and Move
		// in that order.
		step++;

		SetTweenParam(step);
	}

	void SetTweenParam(ExtendStep step)
	{
		// If several entries match, the last one wins; if none match, the tween keeps the previous
		// phase's settings.
		for (int i = 0; i < tps.Length; i++)
		{
			if (tps[i].step == step)
			{
				tween.duration = tps[i].duration;
				tween.easeType = tps[i].ease;
			}
		}
	}

	void Tweening(ref float interpolation)
	{
		past += Time.deltaTime;
		interpolation = tween.Update(past);
		// past is reset by NextStep, so each phase starts its tween from zero.
		isEnd = interpolation >= tween.endVal; 
	}
	
	public void Hide()
	{
		step = ExtendStep.None;
		widget.cachedGameObject.SetActive(false);
	}
}
