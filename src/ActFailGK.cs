/*
 * Waits for FailGK: entry does nothing more, and only a FailGK call finishes the step, with value
 * 0.
 */
using UnityEngine;

using System.Xml;
public class ActFailGK : ActionBase
{
    public ActFailGK(int pStoryId, int pIndex,XmlNode pNode)
    {

    }

    public override void EntryAction()
    {
        base.EntryAction();
    }

    public override void FailGK()
    {
        StoryManager.FinishAction(storyId,actionIndex, 0);
    }

}
