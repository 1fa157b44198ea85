using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One row of the Story table while the game runs. Its steps are built from the StoryAction rows
/// of ActList (one row can give several steps, in the order of AddActions) and run one after
/// another; after the last one the story is finished and counted in StorySave.
/// StoryType decides what starts it: an explicit ActiveStory (SotryJQ), entering or leaving its
/// level EnterGKId (GKStart, GKEnd), a screen opening or closing (UIOpen, UIClose, the screen of
/// its first ActUI step), the story level (StoryGK), the main screen (EnterMainUi) or a used buff
/// (ModeManual). Its Conditions must hold each time; FinishCount above 0 caps the runs.
/// </summary>
public class StoryObject
{
    private Story m_Story;
    private List<ActionBase> m_ActionList;
    private int m_CurIndex = -1;
    private bool m_IsActive;
    private bool m_FitStoryType;
    private bool m_WaitCondition;   // in StoryManager's fit list, waiting for its conditions
    private bool m_Triggered;

    public StoryObject(Story pStory)
    {
        m_Story = pStory;
        m_ActionList = new List<ActionBase>();
        for (int i = 0; i < pStory.ActList.Length; i++)
        {
            StoryAction row = CsvTable<StoryAction>.GetRow(pStory.ActList[i]);
            if (row == null)
            {
                Debug.LogError("can not find StoryAction of " + pStory.ActList[i]);
                continue;
            }
            AddActions(row);
        }
    }

    /// <summary>
    /// The columns a row fills give its steps.
    /// </summary>
    private void AddActions(StoryAction pRow)
    {
        if (pRow.PauseGame != 0) ActionManager.AddAction(StoryId, pRow, ActionType.Pause, m_ActionList);
        if (pRow.PlayAudio.Length >= 2) ActionManager.AddAction(StoryId, pRow, ActionType.Audio, m_ActionList);
        if (pRow.Fx.Length >= 3) ActionManager.AddAction(StoryId, pRow, ActionType.Fx, m_ActionList);
        if (pRow.CamerShake.Length >= 2) ActionManager.AddAction(StoryId, pRow, ActionType.CamerShake, m_ActionList);
        if (pRow.Gradual.Length >= 2) ActionManager.AddAction(StoryId, pRow, ActionType.Gradual, m_ActionList);
        if (pRow.CameraAni > 0) ActionManager.AddAction(StoryId, pRow, ActionType.CameraAni, m_ActionList);
        if (pRow.CgMove > 0) ActionManager.AddAction(StoryId, pRow, ActionType.CgMove, m_ActionList);
        if (pRow.CgCamera > 0) ActionManager.AddAction(StoryId, pRow, ActionType.CgCamera, m_ActionList);
        if (!string.IsNullOrEmpty(pRow.PlayAni)) ActionManager.AddAction(StoryId, pRow, ActionType.PlayAni, m_ActionList);
        if (!string.IsNullOrEmpty(pRow.deleteGC)) ActionManager.AddAction(StoryId, pRow, ActionType.DeleteCg, m_ActionList);
        if (pRow.TalkMsg > 0) ActionManager.AddAction(StoryId, pRow, ActionType.Talk, m_ActionList);
        if (pRow.UITip.Length > 0) ActionManager.AddAction(StoryId, pRow, ActionType.UI, m_ActionList);
        if (pRow.UIAni.Length > 0) ActionManager.AddAction(StoryId, pRow, ActionType.UIAni, m_ActionList);
        if (pRow.OpenKey.Length > 0) ActionManager.AddAction(StoryId, pRow, ActionType.OpenKey, m_ActionList);
        if (pRow.CarId > 0) ActionManager.AddAction(StoryId, pRow, ActionType.TryoutCar, m_ActionList);
        if (!string.IsNullOrEmpty(pRow.ReNameMsg)) ActionManager.AddAction(StoryId, pRow, ActionType.Rename, m_ActionList);
        if (pRow.GiftPayId > 0) ActionManager.AddAction(StoryId, pRow, ActionType.GiftPay, m_ActionList);
    }

    public int StoryId
    {
        get { return m_Story.ID; }
    }

    public bool IsActive
    {
        get { return m_IsActive; }
    }

    /// <summary>
    /// True from the moment its trigger started it until it ends.
    /// </summary>
    public bool FitStoryType
    {
        get { return m_FitStoryType; }
    }

    private StoryType Type
    {
        get { return (StoryType)m_Story.StoryType; }
    }

    private ActionBase CurAction
    {
        get { return m_CurIndex >= 0 && m_CurIndex < m_ActionList.Count ? m_ActionList[m_CurIndex] : null; }
    }

    private int FinishedCount
    {
        get { return Save.GetStoryData().GetFinishCount(StoryId); }
    }

    /// <summary>
    /// Finished at least once.
    /// </summary>
    public bool StoryHaveFinished()
    {
        return FinishedCount > 0;
    }

    /// <summary>
    /// No run left: FinishCount above 0 and reached.
    /// </summary>
    public bool IsStoryFinished()
    {
        return m_Story.FinishCount > 0 && FinishedCount >= m_Story.FinishCount;
    }

    /// <summary>
    /// Started in this session or finished before.
    /// </summary>
    public bool IsTriggered()
    {
        return m_Triggered || StoryHaveFinished();
    }

    public bool CanActive()
    {
        return !m_IsActive && !IsStoryFinished() && StoryCondition.AllConditionFix(m_Story.Conditions, StoryId);
    }

    public bool IsStoryContainsAction(int pActionId)
    {
        return System.Array.IndexOf(m_Story.ActList, pActionId) >= 0;
    }

    /// <summary>
    /// Runs the story from its first step when it can; when only its conditions fail, it waits for
    /// them (StoryManager.RefreshCondition). Ignored while it runs.
    /// </summary>
    public void ActiveStory()
    {
        if (m_IsActive)
        {
            return;
        }
        if (CanActive())
        {
            Run();
        }
        else if (!IsStoryFinished())
        {
            m_WaitCondition = true;
            StoryManager.AddFitStory(this);
        }
    }

    private void Run()
    {
        m_IsActive = true;
        m_FitStoryType = true;
        m_Triggered = true;
        if (m_WaitCondition)
        {
            m_WaitCondition = false;
            StoryManager.RemoveFitStory(this);
        }
        m_CurIndex = -1;
        Debug.Log("story start " + StoryId);
        NextAction();
    }

    /// <summary>
    /// With pForce the story starts now when it can. Without, a story whose Archive is 1 goes on
    /// from the step it had reached when the game was left.
    /// </summary>
    public void StartActiveStory(bool pForce = true)
    {
        if (pForce)
        {
            if (CanActive())
            {
                Run();
            }
            return;
        }

        int index = Save.GetStoryData().GetRunningIndex(StoryId);
        if (m_Story.Archive == 1 && index >= 0 && !m_IsActive && !IsStoryFinished())
        {
            m_IsActive = true;
            m_FitStoryType = true;
            m_Triggered = true;
            m_CurIndex = index - 1;
            NextAction();
        }
    }

    /// <summary>
    /// The running step is over: it may refuse (TryFinish), else it is left and the next begins.
    /// A finish for another step than the running one is ignored.
    /// </summary>
    public void FinishOneAction(int pActionIndex = -1, int pValue = 0)
    {
        ActionBase cur = CurAction;
        if (!m_IsActive || cur == null)
        {
            return;
        }
        if (pActionIndex >= 0 && pActionIndex != cur.actionIndex)
        {
            return;
        }
        if (!cur.TryFinish(pValue))
        {
            return;
        }
        LeaveAction(cur);
        cur.DoFinish();
        // DoFinish may have ended or restarted this story.
        if (m_IsActive && CurAction == cur)
        {
            NextAction();
        }
    }

    private void LeaveAction(ActionBase pAction)
    {
        pAction.StopTime();
        pAction.OnLeaveAction();
    }

    private void NextAction()
    {
        m_CurIndex++;
        if (m_CurIndex >= m_ActionList.Count)
        {
            FinishStory(false);
            return;
        }
        if (m_Story.Archive == 1)
        {
            Save.GetStoryData().SetRunningIndex(StoryId, m_CurIndex);
        }
        m_ActionList[m_CurIndex].EntryAction();
    }

    /// <summary>
    /// Skip button or CG end: the running step is left and the story ends at once.
    /// </summary>
    public void OverSotry()
    {
        if (!m_IsActive)
        {
            return;
        }
        ActionBase cur = CurAction;
        if (cur != null)
        {
            LeaveAction(cur);
        }
        FinishStory(true);
    }

    private void FinishStory(bool pFixFinish)
    {
        m_IsActive = false;
        m_FitStoryType = false;
        m_CurIndex = -1;
        Save.GetStoryData().AddFinishCount(StoryId);
        Debug.Log("story finish " + StoryId);

        ActPause.CancelPause();
        DialogueManager.Instance.HideSkipButton();
        if (Tutorial.instance != null && Tutorial.instance.IsFinished(StoryId))
        {
            Tutorial.instance.OnFinished(StoryId);
        }
        GKManager.FinishStory(StoryId, pFixFinish);
        StoryPlayer.instance.OnStoryOver(StoryId);
    }

    public bool OpenUI(string pUIName)
    {
        if (m_IsActive)
        {
            ActionBase cur = CurAction;
            return cur != null && cur.OpenUI(pUIName);
        }
        if (Type == StoryType.UIOpen && IsStoryUI(pUIName) && CanActive())
        {
            Run();
            return true;
        }
        return false;
    }

    public bool CloseUI(string pUIName)
    {
        if (!m_IsActive && Type == StoryType.UIClose && IsStoryUI(pUIName) && CanActive())
        {
            Run();
            return true;
        }
        return false;
    }

    private bool IsStoryUI(string pUIName)
    {
        for (int i = 0; i < m_ActionList.Count; i++)
        {
            ActUI act = m_ActionList[i] as ActUI;
            if (act != null)
            {
                return act.uiName == pUIName;
            }
        }
        return false;
    }

    public void EnterGK(int pGKId)
    {
        if (m_Story.EnterGKId == pGKId && Type == StoryType.GKStart && CanActive())
        {
            Run();
        }
    }

    public void StopGK(int pGKId)
    {
        if (m_IsActive && CurAction != null)
        {
            CurAction.OverGK();
        }
        if (m_Story.EnterGKId != pGKId)
        {
            return;
        }
        // A story still waiting for its conditions stops waiting when its level ends.
        if (m_WaitCondition)
        {
            m_WaitCondition = false;
            StoryManager.RemoveFitStory(this);
        }
        if (Type == StoryType.GKEnd && CanActive())
        {
            Run();
        }
    }

    public void RefreshCondition()
    {
        if (m_WaitCondition && CanActive())
        {
            Run();
        }
    }

    public bool FitStoryGK(int pGKId)
    {
        return Type == StoryType.StoryGK && m_Story.EnterGKId == pGKId && CanActive();
    }

    public void EnterStoryGK(int pGKId)
    {
        if (FitStoryGK(pGKId))
        {
            Run();
        }
    }

    public bool EnterMainUi(string pUIName, int pGKId)
    {
        if (Type != StoryType.EnterMainUi || (m_Story.EnterGKId > 0 && m_Story.EnterGKId != pGKId) || !CanActive())
        {
            return false;
        }
        Run();
        return true;
    }

    public void TouchBuff()
    {
        if (Type == StoryType.ModeManual && StoryCondition.isFitConditionTouchBuff(m_Story.Conditions) && CanActive())
        {
            Run();
        }
    }
}
