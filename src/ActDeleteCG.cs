/*
 * Deletes the CG object named by cgObjId, taken from XML or from the story action's deleteGC
 * field, and finishes at once with value 0.
 */
using UnityEngine;
using System.Xml;
public class ActDeleteCG : ActionBase
{
    public string cgObjId { get; private set; }
    public ActDeleteCG(int pStoryId, int pIndex, XmlNode pNode)
    {
        cgObjId = XMLManager.GetStr(pNode, "cgObjId", string.Empty);
    }
    public ActDeleteCG(int pStoryId, int pIndex,StoryAction pStoryAction,ActionType pActionType)
    {
        Init(pStoryId, pIndex, pStoryAction, pActionType);
        cgObjId = pStoryAction.deleteGC;
    }

    public override void EntryAction()
    {
        base.EntryAction();
        CGManager.DeleCGObject(this.cgObjId);
        StoryManager.FinishAction(storyId, actionIndex, 0);
    }
}
