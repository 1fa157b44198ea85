using UnityEngine;

/// <summary>
/// One step of a story. StoryObject runs the steps of a story one after another: EntryAction starts
/// a step, the step (or the UI it opened) reports its end through StoryManager.FinishAction, then
/// DoFinish and OnLeaveAction run and the next step is entered.
/// </summary>
public class ActionBase
{
    public int storyId { get; private set; }
    public int actionIndex { get; private set; }
    public StoryAction m_StoryAction { get; private set; }

    protected void Init(int pStoryId, int pIndex, StoryAction pStoryAction, ActionType pActionType)
    {
        storyId = pStoryId;
        actionIndex = pIndex;
        m_StoryAction = pStoryAction;
    }

    public virtual void EntryAction()
    {
    }

    public virtual void OnLeaveAction()
    {
    }

    public virtual void DoFinish()
    {
    }

    public virtual void OnAfterTime()
    {
    }

    /// <summary>
    /// Called with the value handed to StoryManager.FinishAction; a step that returns false stays.
    /// </summary>
    public virtual bool TryFinish(int pValue)
    {
        return true;
    }

    public virtual void OverGK()
    {
    }

    public virtual void FailGK()
    {
    }

    public virtual void NearNpc(int pNpcId)
    {
    }

    public virtual void RemainTime(float pTime)
    {
    }

    /// <summary>
    /// A screen was opened while this step runs; true when the step took the notice.
    /// </summary>
    public virtual bool OpenUI(string pUIName)
    {
        return false;
    }

    protected void FinishAction()
    {
        StoryManager.FinishAction(this);
    }

    /// <summary>
    /// OnAfterTime runs once pTime seconds later; a second call restarts the wait.
    /// </summary>
    protected void AfterTime(float pTime)
    {
        TimeManager.RemoveOfParent(this);
        TimeManager.AddTimeBack(OnTimeBack, 0, pTime, 1);
    }

    /// <summary>
    /// Drops a pending AfterTime, so a step that was left does not fire later.
    /// </summary>
    public void StopTime()
    {
        TimeManager.RemoveOfParent(this);
    }

    private void OnTimeBack(object[] pParams)
    {
        OnAfterTime();
    }
}
