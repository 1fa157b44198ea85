/*
 * Factory for story actions from two sources. CreateAction reads an XML node's "type" attribute
 * and builds the matching XML-driven action. AddAction builds a table-driven action from a
 * StoryAction and appends it to the story's list. Both return null for a type they do not handle,
 * and DeleteCg appears in both.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class ActionManager : ManagerBase
{
    /// <summary>
    /// One shared instance, created when the class is first used; the factory methods are static
    /// and do not use it.
    /// </summary>
    public static ActionManager Instance = new ActionManager();

    /// <summary>
    /// The node must carry a "type" attribute. Its text is parsed as an integer, giving 0 when
    /// parsing fails, and cast to ActionType.
    /// </summary>
    public static ActionBase CreateAction(int pStoryId, int pIndex,XmlNode pNode)
    {
        ActionType type = (ActionType)CsvDispose.StringToInt(pNode.Attributes["type"].Value, 0);
        switch (type)
        {
            case ActionType.Ask:
                return new ActAsk(pStoryId, pIndex, pNode);

            case ActionType.Active:
                return new ActActive(pStoryId, pIndex, pNode);

            case ActionType.UIHide:
                return new ActUIHide(pStoryId, pIndex, pNode);

            case ActionType.UIEven:
                return new ActUIEven(pStoryId, pIndex, pNode);

            case ActionType.NearNpc:
                return new ActNearNpc(pStoryId, pIndex, pNode);

            case ActionType.OverTake:
                return new ActOverTake(pStoryId, pIndex, pNode);

            case ActionType.UIEnable:
                return new ActUIEnable(pStoryId, pIndex, pNode);

            case ActionType.WOpenUI:
                return new ActWillOpenUI(pStoryId, pIndex, pNode);

            case ActionType.WaitTDown:
                return new ActWaitTDown(pStoryId, pIndex, pNode);

            case ActionType.Trial:
                return new ActTrial(pStoryId, pIndex, pNode);

            case ActionType.GiftBag:
                return new ActGiftBag(pStoryId, pIndex, pNode);

            case ActionType.FailGK:
                return new ActFailGK(pStoryId, pIndex, pNode);

            case ActionType.GameCamera:
                return new ActGameCamera(pStoryId, pIndex, pNode);

            case ActionType.DeleteCg:
                return new ActDeleteCG(pStoryId, pIndex, pNode);

            case ActionType.BackScene:
                return new ActBackScene(pStoryId, pIndex, pNode);

            case ActionType.OverStory:
                return new ActOverStory(pStoryId, pIndex, pNode);

            case ActionType.RemainTime:
                return new ActRemainTime(pStoryId, pIndex, pNode);

            case ActionType.CreateProp:
                return new ActCreateProp(pStoryId, pIndex, pNode);

            case ActionType.LockExit:
                return new ActLockExit(pStoryId, pIndex, pNode);
        }
        // Types not listed, which include every AddAction type except DeleteCg, yield null, so the
        // caller must check the result before using it.
        return null;
    }
    /// <summary>
    /// No index is passed in: the index is the list's count before adding, so it equals the
    /// action's position once appended. A list holding 3 actions gives the new one index 3, and it
    /// becomes pList[3].
    /// </summary>
    public static ActionBase AddAction(int pStoryId, StoryAction pStoryAction,ActionType pActionType, List<ActionBase> pList)
    {
        int index = pList.Count;

        ActionBase targetAction = null;

        // The CgMove, CgCamera and PlayAni cases use the table-row constructors. Their classes
        // also have XML constructors, which CreateAction does not reach.
        switch (pActionType)
        {
            case ActionType.Pause:
                targetAction = new ActPause( pStoryId, index, pStoryAction, pActionType);
                break;

            case ActionType.Talk:
                targetAction = new ActTalk( pStoryId, index, pStoryAction, pActionType);
                break;

            case ActionType.Audio:
                targetAction = new ActAudio( pStoryId, index, pStoryAction, pActionType);
                break;

            case ActionType.Fx:
                targetAction = new ActFx(pStoryId, index, pStoryAction, pActionType);
                break;

            case ActionType.UI:
                targetAction = new ActUI(pStoryId, index, pStoryAction, pActionType);
                break;

            case ActionType.OpenKey:
                targetAction = new ActOpenKey(pStoryId, index, pStoryAction, pActionType);
                break;

            case ActionType.TryoutCar:
                targetAction = new ActTryoutCar(pStoryId, index, pStoryAction, pActionType);
                break;

            case ActionType.Rename:
                targetAction = new ActReName(pStoryId, index, pStoryAction, pActionType);
                break;

            case ActionType.Gradual:
                targetAction = new ActGradual(pStoryId, index, pStoryAction, pActionType);
                break;

            case ActionType.CamerShake:
                targetAction = new ActCamerShake(pStoryId, index, pStoryAction, pActionType);
                break;

            case ActionType.CameraAni:
                targetAction = new ActCameraAni(pStoryId, index, pStoryAction, pActionType);
                break;

            case ActionType.GiftPay:
                targetAction = new ActGiftPay(pStoryId, index, pStoryAction, pActionType);
                break;

            case ActionType.UIAni:
                targetAction = new ActUIAni(pStoryId, index, pStoryAction, pActionType);
                break;

            case ActionType.CgMove:
                targetAction = new ActCgMove(pStoryId, index, pStoryAction, pActionType);
                break;

            case ActionType.CgCamera:
                targetAction = new ActCgCamera(pStoryId, index, pStoryAction, pActionType);
                break;

            case ActionType.PlayAni:
                targetAction = new ActPlayAni(pStoryId, index, pStoryAction, pActionType);
                break;

            case ActionType.DeleteCg:
                targetAction = new ActDeleteCG(pStoryId, index, pStoryAction, pActionType);
                break;
        }

        // An unhandled type adds nothing, which keeps positions matching indexes, and null is
        // returned.
        if (targetAction != null)
        {
            pList.Add(targetAction);
        }
        return targetAction;
    }
}
