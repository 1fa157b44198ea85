using UnityEngine;

/// <summary>
/// Drives the Animator of the player's car model; the callback, when given, runs once the named
/// state has played through (see AnimTimer).
/// </summary>
public class PlayerAnimator : MonoBehaviour
{
    private Animator m_Animator;

    public void LoadAnimator(GameObject pModel)
    {
        m_Animator = pModel.GetComponentInChildren<Animator>();
    }

    /// <summary>
    /// 摩擦 (the scrape along the road side)
    /// </summary>
    public void PlayFrictionAnim()
    {
        if (m_Animator != null)
        {
            m_Animator.SetBool("friction", true);
        }
    }

    public void StopFrictionAnim()
    {
        if (m_Animator != null)
        {
            m_Animator.SetBool("friction", false);
        }
    }

    /// <summary>
    /// 撞车打转
    /// </summary>
    public void PlayTurnAnim(TimerEndHandle pCallBack, params object[] pArgs)
    {
        PlayAnim("turn", pCallBack, pArgs);
    }

    /// <summary>
    /// 普通碰撞
    /// </summary>
    public void PlayHitInNoramlAnim(TimerEndHandle pCallBack, params object[] pArgs)
    {
        PlayAnim("hit", pCallBack, pArgs);
    }

    private void PlayAnim(string pName, TimerEndHandle pCallBack, object[] pArgs)
    {
        if (m_Animator == null)
        {
            return;
        }
        m_Animator.SetTrigger(pName);
        if (pCallBack != null)
        {
            AnimTimerMgr.CreateTimer().GetComponent<AnimTimer>().StartTimer(m_Animator, pName, 1.0f, pCallBack, this, pArgs);
        }
    }
}
