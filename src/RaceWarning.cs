/*
 * Shows a message with its tween restarted, then hides it after warningTime seconds through
 * vp_Timer. Hide also disables the tween.
 */
using UnityEngine;

public class RaceWarning : MonoBehaviour {
	public UITweener tweenWarn;
	private GameObject warning;

	public UILabel lbWarn;
	public float warningTime = 3f;

	void Awake () {
		warning = tweenWarn.gameObject;
	}

	public void Show(string msg){
		lbWarn.text = msg;
		tweenWarn.tweenFactor = 0;
		tweenWarn.PlayForward();
		vp_Timer.In(warningTime, Hide);
		warning.SetActive(true);
	}

	void Hide()
	{
		if (tweenWarn != null)
		{
			tweenWarn.enabled = false;
		}
		
		warning.SetActive(false);
	}
}
