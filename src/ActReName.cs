/*
 * Shows the rename prompt with the action's message and story id on entry and hides it when the
 * step is left; entry itself never finishes the step.
 */
using UnityEngine;

public class ActReName : ActionBase
{
    public string renameMsg;
    public ActReName(int pStoryId, int pIndex, StoryAction pStoryAction, ActionType pActionType)
    {
        Init(pStoryId, pIndex, pStoryAction, pActionType);

        this.renameMsg = pStoryAction.ReNameMsg;
    }

    public override void EntryAction()
    {
        base.EntryAction();

        ReNameGlobal.instance.Show(this.renameMsg, this.storyId);
    }

    public override void OnLeaveAction()
    {
        ReNameGlobal.instance.Hide();
    }
}
