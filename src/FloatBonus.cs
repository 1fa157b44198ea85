/*
 * A bonus tile that, when shown, tweens its local position to a target with an ease-in, and can
 * swap its background sprite to mark selection.
 */
using Holoville.HOTween;
using UnityEngine;

public class FloatBonus : MonoBehaviour
{
	public BonusContent content;
	public UISprite back;
	[HideInInspector]
	public Transform trans;
	private Vector3 srcPos;

	public bool isVisible { set { gameObject.SetActive(value); } }

	public void BurstTo(Vector3 target, float duration)
	{
		// The transform is cached on the first burst only.
		if (trans == null)
		{
			trans = transform;
			srcPos = transform.localPosition;
		}
		isVisible = true;
		HOTween.To(trans, duration, new TweenParms()
			.Prop("localPosition", target)
			.AutoKill(true).Ease(EaseType.EaseInCubic));
	}

	public void Highlight(bool value)
	{
		back.spriteName = value ? "XuanZhong" : "ZhangChang";
	}
}
