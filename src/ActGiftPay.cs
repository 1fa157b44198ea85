/*
 * Opens the UIGiftPay screen for the story action's GiftPayId and finishes at once, so the story
 * continues without waiting on that screen.
 */
using UnityEngine;

public class ActGiftPay : ActionBase
{
    public int giftPayId;
    public ActGiftPay(int pStoryId, int pIndex, StoryAction pStoryAction, ActionType pActionType)
    {
        Init(pStoryId, pIndex, pStoryAction, pActionType);

        this.giftPayId = pStoryAction.GiftPayId;
    }

    public override void EntryAction()
    {
        base.EntryAction();
        UIManager.GetUI<UIGiftPay>(true).Show(giftPayId);
        FinishAction();
    }
}
