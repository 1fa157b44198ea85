using UnityEngine;

/// <summary>
/// Drives the Animator of a boss model: a weapon fires when its attack animation has played
/// through (see AnimTimer).
/// </summary>
public class BossAnimator : MonoBehaviour
{
    private Animator m_Animator;

    public void FindAnimator(Transform pModel)
    {
        m_Animator = pModel.GetComponentInChildren<Animator>();
    }

    public void PlayWeaponAnimation(TimerEndHandle pCallBack, params object[] pArgs)
    {
        if (m_Animator == null)
        {
            return;
        }
        m_Animator.SetTrigger("attack");
        AnimTimerMgr.CreateTimer().GetComponent<AnimTimer>().StartTimer(m_Animator, "attack", 1.0f, pCallBack, this, pArgs);
    }
}
