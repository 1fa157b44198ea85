/*
 * Starts the camera animation whose id comes from the story action's CameraAni field and finishes
 * straight away, without waiting for the animation to end.
 */
using UnityEngine;

public class ActCameraAni : ActionBase
{
    public int animationId;
    public ActCameraAni(int pStoryId, int pIndex, StoryAction pStoryAction, ActionType pActionType)
    {
        Init(pStoryId, pIndex, pStoryAction, pActionType);

        this.animationId = pStoryAction.CameraAni;
    }
    public override void EntryAction()
    {
        base.EntryAction();
        CameraEffectMgr.Instance.ShowCameraAnimation(animationId,false);
        FinishAction();
    }
}
