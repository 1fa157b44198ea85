/*
 * Drives the Animator of one NPC car model, which Init must first find among the model's children.
 * The jump and crash plays also pass the Animator, a state name and the caller's callback to a
 * timer object from AnimTimerMgr. A crash marks the NPC as dead, so later hurt triggers are
 * dropped.
 */
using UnityEngine;
using System.Collections;

public class NPCAnim: MonoBehaviour
{
	private Animator m_Animator;
	
	private bool m_isDie;
	
	public void Init(GameObject pNPCMod)
	{
		this.m_Animator = pNPCMod.GetComponentInChildren<Animator>();
	}
	
	public void PlayJumpAnim(TimerEndHandle pCallBack)
	{
		this.m_Animator.SetBool("jump", true);
		GameObject timerObj = AnimTimerMgr.CreateTimer();
		timerObj.GetComponent<AnimTimer>().StartTimer(m_Animator, "CarJumpAnim", 1.0f, pCallBack, this);	
	}
	
	public void PlayHitInWar()
	{
		if(m_isDie)
			return;
		// Integer Random.Range excludes its upper bound, so index is 0 or 1 and the trigger is
		// Hurt_0 or Hurt_1.
		int index = Random.Range(0, 2);
		this.m_Animator.SetTrigger("Hurt_" + index);
	}
	/** 碰撞效果
	*
	*/
	public void PlayHitAnim(TimerEndHandle pCallBack)
	{
		m_isDie = true;
		
		if(GirlVoiceControl.instance)
			GirlVoiceControl.instance.Speak(GirlVoiceType.CrashCar);
		this.m_Animator.SetBool("jump", false);
		// The same random value drives the anim parameter and the clip chosen below: 0.3 selects
		// NPCcar_zhuangfei_6, and 0.8 selects the _7 clip.
		float hitAnim = Random.value;
		this.m_Animator.SetFloat("anim", hitAnim);
		this.m_Animator.SetBool("die", true);
		string animName;
		if (hitAnim < 0.5) {
			animName = 	"NPCcar_zhuangfei_6";
		} else {
			animName = "NPCcar_zhuangfei_7";
		}
		GameObject timerObj = AnimTimerMgr.CreateTimer();
		timerObj.GetComponent<AnimTimer>().StartTimer(m_Animator, animName, 1.0f, pCallBack, this);	
	}
	
	public IEnumerator AnimHitEnd(TimerEndHandle pCallBack, float pAnimTime)
	{
		yield return new WaitForSeconds(pAnimTime);
		pCallBack();
	}
	
	public void ResetAnim(object[] args)
	{
		if(this.m_Animator != null)
		{
			this.m_Animator.SetBool("jump", false);
		}
	}
	
	public void PlayHitAnim()
	{
		if(this.m_Animator != null)
		{
			this.m_Animator.SetTrigger("hit");
		}
	}
	
	public void PlayRotateAnim()
	{
		if(this.m_Animator != null)
		{
			this.m_Animator.SetTrigger("rotate");
		}
	}
	
	public void PlayTurnAnim()
	{
		if (this.m_Animator != null)
		{
			this.m_Animator.SetTrigger("turn");
		}
	}
}
