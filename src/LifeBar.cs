/*
 * Shows a draining bar as the foreground sprite's fill amount. TakeDamage converts damage into a
 * fraction of full and clamps the target into 0..1. It then either jumps there or, for steps
 * larger than animPercent, eases there in Update through a TweenVar. died is raised once the
 * target reaches zero.
 */
using UnityEngine;
using Holoville.HOTween;

public class LifeBar : MonoBehaviour {

	protected float full;

	public UISprite foreground;
	public float animPercent = 0.03f;
	public float fullTime = 3f;
	public UILabel lbProgress;
	[HideInInspector]
	public EaseType ease = EaseType.EaseInOutCubic;
	//参考动画
	private TweenVar tween; 
	private float elapsed;
	private float target;
	private bool isAnim;
	private bool updateLb;
	public event System.Action died;
	
	public float cur
	{
		get
		{
			return foreground.fillAmount;
		}
		set
		{
			foreground.fillAmount = value;
			if (updateLb)
			{
				// The label shows target, not the current fill, as a whole percent, so 0.25 reads
				// as 25 percent.
				lbProgress.text = string.Format("{0:P0}", target);
			}
		}
	}
	public virtual void Begin(float full, float initAmount = 1)
	{
		this.full = full;
		updateLb = ( lbProgress != null );
		cur = initAmount;
		target = cur;
		if (tween == null)
		{
			tween = new TweenVar(0, 1, 1);
			tween.easeType = ease;
		}
	}
	public virtual void TakeDamage(float value)
	{
		value *= -1;
		float p = value / full;
	
		if (!isAnim)
		{
			// Once animating, small hits keep animating until the tween completes.
			isAnim = Mathf.Abs(p) > animPercent;
		}
		target += p;
		target = Mathf.Clamp01(target);
		if (isAnim)
		{
		    this.RestartTween();	
		}
		else
		{
			cur = target;
			Die();
		}
		
	}
	private void RestartTween()
	{
		float deltaY = target - cur;
		// Duration scales with distance: a 0.5 drop with fullTime 3 lasts 1.5 seconds.
		tween.duration = Mathf.Abs(deltaY * fullTime);
		elapsed = 0f;
	}

	public virtual void Update()
	{
		if (isAnim)
		{
			elapsed += Time.deltaTime;
			float p = tween.Update(elapsed);
			if (p >= 1f)
			{
				isAnim = false;
				Die();
			}
			cur = Mathf.Lerp(cur, target, p);
		}
	}

	protected virtual void Die()
	{
		if (target <= 0 && died != null)
		{
			died();
		}
	}
	
}
