/*
 * Moves a transform from where it stood at construction to a target; call Update each frame until
 * it returns true, when the eased factor reaches 1.
 */
using Holoville.HOTween;
using UnityEngine;

public class WidgetMove
{
	private float elapsed = 0f;

	private Vector3 src;

	private Vector3 target;

	private TweenVar anim;

	public Transform trans { get; private set; }

	public WidgetMove(Transform self, Vector3 target, EaseType ease, float duration = 0.25f)
	{
		this.trans = self;
		this.src = self.localPosition;
		this.target = target;

		this.anim = new TweenVar(0f, 1f, duration);
		this.anim.easeType = EaseType.EaseInSine;
	}

	public bool Update()
	{
		this.elapsed += Time.deltaTime;
		float factor = anim.Update(this.elapsed);
		this.trans.localPosition = Vector3.Lerp(this.src, this.target, factor);
		return factor >= 1f;
	}
}
