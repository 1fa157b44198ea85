/*
 * Calls GKManager.GKPause with the PauseGame flag (true only for 1) on entry and finishes at once.
 */
using UnityEngine;

public class ActPause : ActionBase
{
    /// <summary>
    /// Shared by all pause actions. It records whether the last entered one paused, so CancelPause
    /// resumes only once, and a second call returns early.
    /// </summary>
    private static bool m_HasPause = false;

    public ActPause(int pStoryId, int pIndex, StoryAction pStoryAction, ActionType pActionType)
    {
        Init(pStoryId, pIndex, pStoryAction, pActionType);

        IsPause = pStoryAction.PauseGame == 1;
    }
    public bool IsPause { get;private set; }

    public static void CancelPause()
    {
        if (!m_HasPause)
        {
         return;   
        
        }

        m_HasPause = false;
        GKManager.GKPause(false);
    }

    public override void EntryAction()
    {
        base.EntryAction();

        m_HasPause = IsPause;
        GKManager.GKPause(IsPause);
        FinishAction();
    }
}
