/*
 * Turns the normal camera follow back on, undoing ActCgCamera's switch-off, and finishes
 * immediately.
 */
using UnityEngine;

using System.Xml;
public class ActGameCamera : ActionBase
{
    public ActGameCamera(int pStoryId, int pIndex,XmlNode pNode)
    {

    }

    public override void EntryAction()
    {
        base.EntryAction();
        CamerFollow.SetEnable(true);
        StoryManager.FinishAction(storyId,actionIndex, 0);
    }
}
