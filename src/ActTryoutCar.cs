/*
 * Opens the car trial popup with the car id, the trial and buy messages and the story id. Entry
 * does not finish the step, and leaving it does nothing.
 */
using UnityEngine;

public class ActTryoutCar : ActionBase
{
    public int carId;
    public string tryoutMsg;
    public string buyMsg;
    public ActTryoutCar(int pStoryId, int pIndex, StoryAction pStoryAction, ActionType pActionType)
    {
        Init(pStoryId, pIndex, pStoryAction, pActionType);
        this.carId = pStoryAction.CarId;
        this.tryoutMsg = pStoryAction.TryoutMsg;
        this.buyMsg = pStoryAction.BuyMsg;
    }

    public override void EntryAction()
    {
        base.EntryAction();

        CarGlobal.instance.PopupTrial(this.carId, this.tryoutMsg, this.storyId);
    }

    public override void OnLeaveAction()
    {

    }
}
