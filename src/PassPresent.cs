/*
 * Shows a win or lose logo after a level. Init must run first to record the logo's resting
 * position and total time. Play then picks the win or lose sprite and scale, moves the logo up
 * with HOTween and schedules Finished, which hides the logo and raises finished.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// 关卡输赢动画
/// </summary>
public abstract class ResultPresentBase : MonoBehaviour
{
	public abstract void Play(RewardInfo info);
	public abstract void Finish();
}

[System.Serializable]
public class PassAnim
{
	public string logoName;
	public float logoScale = 1;
}

[System.Serializable]
public class PassPresent
{
    public PassAnim win;
    public PassAnim lose;
	/// <summary>
	/// 游戏通过或失败的logo
	/// </summary>
	public UISprite imgLogo;
	/// <summary>
	/// 总共动画时长
	/// </summary>
	public float duration = 1;
	/// <summary>
	/// logo进入所需时长
	/// </summary>
	public float flowTime = 0.5f;
	/// <summary>
	/// logo eitget延时
	/// </summary>
	public float delay = 1;
	/// <summary>
	/// logo进入位移量
	/// </summary>
	public float flowPx = 30;

	Vector3 srcPos;
	public System.Action finished;

	/// <summary>
	/// 动画总时长
	/// </summary>
	public float totalDuration { get; private set; }

	public void Init()
	{
		srcPos = imgLogo.transform.localPosition;
		// With the defaults 0.5 + 1 + 1, the logo waits 1 s, rises over 0.5 s, rests 1 s and is
		// hidden at 2.5 s.
		totalDuration = flowTime + delay + duration;
	}

	/// <summary>
	/// 播放状态
	/// </summary>
	/// <param name="isPass">胜利状态,如果为ture为赢，否则是输</param>
	public void Play(bool isPass)
	{
		var setting = isPass ? win : lose;
		//根据输赢进行背景图片的设定
		imgLogo.spriteName = setting.logoName;
		imgLogo.MakePixelPerfect(setting.logoScale);
		imgLogo.cachedGameObject.SetActive(true);

		FlowUp();
	}

	void FlowUp()
	{
		// Resetting to srcPos first keeps a replay from stacking the relative move on top of the
		// previous one.
		imgLogo.transform.localPosition = srcPos;
		HOTween.To(imgLogo.transform, flowTime, new TweenParms()
			.NewProp("localPosition", Vector3.up * flowPx, true)
			.Ease(EaseType.EaseInCubic)
			.Delay(delay));
		vp_Timer.In(totalDuration, Finished);
	}

	void Finished()
	{
		imgLogo.cachedGameObject.SetActive(false);
		if (finished != null) finished();
	}
}
