/*
 * Queues a story, whose id is the node's inner text, for activation and then finishes at once,
 * reporting value 0.
 */
using UnityEngine;

using System.Xml;

public class ActActive : ActionBase
{
    private int m_ActiveStoryId;
    public ActActive(int pStoryId, int pIndex,XmlNode pNode)
    {
        m_ActiveStoryId = CsvDispose.StringToInt(pNode.InnerText, 0);
    }

    public override void EntryAction()
    {
        base.EntryAction();
        StoryManager.AddToPrepareActive(m_ActiveStoryId);
        StoryManager.FinishAction(storyId, actionIndex, 0);
    }
}
