/*
 * Plays a list of animation steps on one cut-scene object in order. Each step sets an Animator
 * parameter and starts a timer, and that timer calls Play again when it ends. CgAnimInfo holds the
 * object, the AniData steps and an optional array of per-step events. Play moves m_Index forward
 * one step per call. When the steps run out, Play destroys the last timer and passes the
 * constructor's arguments to the finish handle.
 */
using UnityEngine;

/// <summary>
/// DoEvent, when not null, is read with the same index as AnimData, so it must be at least as long
/// as AnimData.
/// </summary>
public class CgAnimInfo
{
    public GameObject CgObj;
    public AniData[] AnimData;
    public CgEventHandle[] DoEvent;

    public CgAnimInfo(GameObject pCgObj, AniData[] pAnimData, CgEventHandle[] pDoEvent)
    {
        CgObj = pCgObj;
        AnimData = pAnimData;
        DoEvent = pDoEvent;
    }
}

public class CgAnim
{
    private CgAnimInfo m_CgAnimInfo;
    private int m_Index;

    private GameObject m_AnimTimer;
    private Animator m_Animator;

    private TimerEndHandle m_FinishHandle;
    private object[] m_pArgs;

    /// <summary>
    /// Construction only finds the Animator. Playback starts with the first call to Play. The pArgs
    /// given here are the ones passed to pHandle at the end.
    /// </summary>
    public CgAnim(CgAnimInfo pCgAnimInfo, TimerEndHandle pHandle = null, params object[] pArgs)
    {
        m_CgAnimInfo = pCgAnimInfo;
        m_Index = 0;
        m_FinishHandle = pHandle;
        m_pArgs = pArgs;

        CheckAnimator();
    }

    /// <summary>
    /// 检查anim是否存在
    /// </summary>
    private void CheckAnimator()
    {
        // If no Animator is found, m_Animator stays null.
        if (m_CgAnimInfo.CgObj)
        {
            Animator anim = m_CgAnimInfo.CgObj.GetComponentInChildren<Animator>();
            if (!anim)
                return;
            m_Animator = anim;
        }
    }

    /// <summary>
    /// 播放Ani(需要动画延时的地方都需要计时器才能在动画完毕后播放)
    /// </summary>
    /// <param name="pArgs"></param>
    public void Play(params object[] pArgs)
    {
        // With three steps, calls one to three play steps 0, 1 and 2, and the fourth call takes
        // the else branch. Arguments passed to Play are never read.
        if (m_Index < m_CgAnimInfo.AnimData.Length)
        {
            // Any previous timer is destroyed before a new one is made, so at most one timer per
            // sequence is held.
            if (m_AnimTimer)
                GameObject.Destroy(m_AnimTimer);
            m_AnimTimer = null;

            AniData animData = m_CgAnimInfo.AnimData[m_Index];
            // A null step returns without starting a timer or advancing m_Index. The chain stops
            // there and the finish handle is not called.
            if (animData == null)
            {
                Debug.Log("animaData is null of " + m_Index + ", allLen = " + m_CgAnimInfo.AnimData.Length);
                return;
            }

            // An animTime of 0 waits on an AnimTimer that is given the Animator and the step's
            // AnimName from CgDispose.CgAnimCtrlDict. Any other value waits animTime on a plain
            // Timer.
            if (animData.animTime == 0)
            {
                m_AnimTimer = AnimTimerMgr.CreateTimer();
                PlayAnim();
                TimerEndHandle handle = new TimerEndHandle(Play);
                m_AnimTimer.GetComponent<AnimTimer>().StartTimer(m_Animator, CgDispose.CgAnimCtrlDict[m_CgAnimInfo.AnimData[m_Index].cgAnimType].AnimName, 1, handle, this);
            }
            else
            {
                m_AnimTimer = TimerManager.CreateTimer();
                PlayAnim();
                TimerEndHandle handle = new TimerEndHandle(Play);
                m_AnimTimer.GetComponent<Timer>().StartTimer(m_CgAnimInfo.AnimData[m_Index].animTime, handle);
            }

            // The step's event runs right after its animation and timer start, in the same call.
            if (m_CgAnimInfo.DoEvent != null && m_CgAnimInfo.DoEvent[m_Index] != null)
            {
                m_CgAnimInfo.DoEvent[m_Index]();
            }

            // The increment comes last because PlayAnim, the timer lookup and the event all read
            // m_Index for the current step.
            m_Index++;
        }
        else
        {
            if (m_AnimTimer)
                GameObject.Destroy(m_AnimTimer);
            m_AnimTimer = null;

            if (m_FinishHandle != null)
                m_FinishHandle(m_pArgs);
        }
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    private void PlayAnim()
    {
        // With no Animator nothing is played, and the step's timer still runs.
        if (!m_Animator)
        {
            return;
        }
        // The step's cgAnimType must be a key of CgAnimCtrlDict, or the lookup throws. Value is
        // unboxed by a cast, so Int and Bool entries need a boxed int and Float entries a boxed
        // float, such as the 0.1f of die.
        CtrlType type = CgDispose.CgAnimCtrlDict[m_CgAnimInfo.AnimData[m_Index].cgAnimType].AnimType;
        System.Object value = CgDispose.CgAnimCtrlDict[m_CgAnimInfo.AnimData[m_Index].cgAnimType].Value;
        string name = CgDispose.CgAnimCtrlDict[m_CgAnimInfo.AnimData[m_Index].cgAnimType].AnimCtrlName;
        // Speed is applied before the parameter change, so it also governs the clip that the
        // change starts.
        m_Animator.speed = m_CgAnimInfo.AnimData[m_Index].Speed;

        switch (type)
        {
            case CtrlType.Bool:
                // A Bool value other than 0 or 1 leaves the parameter unchanged.
                if ((int)value == 0)
                {
                    m_Animator.SetBool(name, false);
                }
                else if ((int)value == 1)
                {
                    m_Animator.SetBool(name, true);
                }
                break;
            case CtrlType.Int:
                m_Animator.SetInteger(name, (int)value);
                break;
            case CtrlType.Trigger:
                m_Animator.SetTrigger(name);
                break;
            case CtrlType.Float:
                m_Animator.SetFloat(name, (float)value);
                break;
        }
    }
}
