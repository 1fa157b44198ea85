/*
 * Runs a screen fade: Gradual holds the fade type, then its time, and FadeManager.StartFade is
 * given this action, which exposes both. Leaving the step ends the fade.
 */
using UnityEngine;

public class ActGradual : ActionBase
{
    public ActGradual(int pStoryId, int pIndex, StoryAction pStoryAction, ActionType pActionType)
    {
        Init(pStoryId, pIndex, pStoryAction, pActionType);

        gradualType = (int)pStoryAction.Gradual[0];
        gradualTime = pStoryAction.Gradual[1];
    }

    public int gradualType { get; private set; }

    public float gradualTime { get; private set; }

    public override void EntryAction()
    {
        base.EntryAction();
        FadeManager.StartFade(this);
    }

    public override void OnLeaveAction()
    {
        FadeManager.EndFade();
    }
}
