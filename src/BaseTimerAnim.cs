/*
 * Fires a callback once an Animator's layer-0 state reaches a given point. CreateTimer makes a
 * bare object carrying an AnimTimer, and StartTimer stores the animator, state name, threshold,
 * handler and arguments. Update polls each frame, calls the handler once, and destroys the object
 * on the following frame. StartTimer must run before the first Update, or the unset flag destroys
 * the object at once.
 */
using UnityEngine;

public class AnimTimerMgr {
	public static GameObject CreateTimer()
	{
		GameObject rObj=new GameObject();
		rObj.name="_AnimTimer";
		rObj.AddComponent<AnimTimer>();
		return rObj;
	}
}

public class AnimTimer:MonoBehaviour{
	private bool m_flag=false;
	private TimerEndHandle m_Handle;
	
	private object[] m_pArgs;
	
	private Animator m_Animator;
	private string m_AnimName;
	private float m_AnimPro;
	private object m_AnimtorObject;
	
	public void StartTimer(Animator pAnimator,string pAnimName,float pAnimPro,TimerEndHandle pHandle,object animatorObject,params object[] pArgs)
	{
		m_Handle=pHandle;
		m_Animator=pAnimator;
		m_AnimName=pAnimName;
		m_AnimPro=pAnimPro;
		m_pArgs=pArgs;
		m_AnimtorObject=animatorObject;
		m_flag=true;
	}
	
	//每一帧调用一次
	void Update()
	{
		if(m_flag)
		{
			if(m_Animator)
			{
				AnimatorStateInfo pStateInfo=m_Animator.GetCurrentAnimatorStateInfo(0);
				if(pStateInfo.IsName(m_AnimName))
                {
					// normalizedTime counts plays of the state, so 0.5 fires halfway through the
					// first play and 1.0 at its end.
					if(pStateInfo.normalizedTime>=m_AnimPro)
					{
						m_Handle(m_pArgs);
						m_flag=false;
					}
				}
			}
			else
			{
				//主动销毁标记
				Destroy(gameObject);
			}
		}
		else
		{
			//如果停止了，就直接删掉
			Destroy(gameObject);
		}
	}
}
