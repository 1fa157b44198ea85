using UnityEngine;

/// <summary>
/// Plays a tutorial animation over the UI. UIAni holds the animation id and the play count (0 or
/// less loops until a click); SleepTime is the delay before a click may end it. The animation
/// finishes the step when it stops by itself.
/// </summary>
public class ActUIAni : ActionBase
{
    private int m_AnimId;
    private int m_PlayCount;
    private float m_SleepTime;

    public ActUIAni(int pStoryId, int pIndex, StoryAction pStoryAction, ActionType pActionType)
    {
        Init(pStoryId, pIndex, pStoryAction, pActionType);

        m_AnimId = pStoryAction.UIAni[0];
        m_PlayCount = pStoryAction.UIAni.Length > 1 ? pStoryAction.UIAni[1] : 1;
        m_SleepTime = pStoryAction.SleepTime;
    }

    public override void EntryAction()
    {
        base.EntryAction();
        TeachUIAnimMgr.Instance.Play(m_AnimId, storyId, m_PlayCount, m_SleepTime);
    }

    public override void OnLeaveAction()
    {
        TeachUIAnimMgr.Instance.Stop(false);
    }
}
