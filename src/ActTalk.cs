/*
 * Turns one story action into a dialogue line and runs it. TalkItem copies the action's fields,
 * localizing the message and role name and turning integer flags into booleans. ActTalk wraps one
 * item in a list, hides the tutorial and starts the dialogue with its story id and action index.
 * It stops the dialogue when the step is left.
 */
using UnityEngine;
using System.Collections.Generic;

public class TalkItem
{
    public int[] headIds;
    public string[] msg;
    public PhotoPos headPoint;
    public bool clear;
    public bool vibrate;
    public EndDialogueType endType;
    public Dialogue talkType;
    public string characterName;
    public int[] direct;
    public bool finger;
    public bool zoom;

    public int ModelId;
    public int ModelScale;

    public float sleepTime;

    public TalkItem(StoryAction pStoryAction)
    {
        this.headIds = pStoryAction.HeadId;
        // Localized first, then split on ';', so a localized text of "Hi;Bye" gives two message
        // strings.
        this.msg = ToolDispose.GetLangMsg(pStoryAction.TalkMsg).Split(';');

        this.headPoint = (PhotoPos)pStoryAction.HeadPoint;
        // Any non-zero value counts as true, so 0 is false and 1 or 2 are true; the same rule
        // applies to vibrate, finger and zoom.
        this.clear = !(pStoryAction.ClearHead == 0);
        this.vibrate = !(pStoryAction.Vibrate == 0);

        this.endType = (EndDialogueType)pStoryAction.EndType;
        this.talkType =(Dialogue)pStoryAction.TalkType;
        this.characterName = ToolDispose.GetLangMsg(pStoryAction.RoleName);

        this.direct = pStoryAction.HeadDirect;
        this.finger = !(pStoryAction.Finger == 0);
        this.zoom = !(pStoryAction.Zoom == 0);

        this.ModelId = pStoryAction.ModelId;
        this.ModelScale = pStoryAction.ModelScale;

        this.sleepTime = pStoryAction.SleepTime;
    }
}

public class ActTalk : ActionBase
{
    private bool m_Overlook;
    private List<TalkItem> m_TalkItemList;
    private BackGroundStyle m_Style;

    public int overType=1;
  

    public ActTalk(int pStoryId, int pIndex, StoryAction pStoryAction, ActionType pActionType)
    {
        Init(pStoryId, pIndex, pStoryAction, pActionType);
        m_Style = (BackGroundStyle)pStoryAction.Style;
        overType = 1;

        m_TalkItemList = new List<TalkItem>();
        TalkItem tmpTalkItem = new TalkItem(pStoryAction);
        m_TalkItemList.Add(tmpTalkItem);
    }

    public override void EntryAction()
    {
        base.EntryAction();
        Tutorial.instance.Hide();

        DialogueManager.Instance.StartDialogue(storyId, actionIndex, m_TalkItemList, m_Style);
    }

    public override void OnLeaveAction()
    {
        DialogueManager.Instance.StopCurrentDialogue(false);
    }
}
