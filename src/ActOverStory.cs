/*
 * Reads a show flag, true only for the value 1, and finishes the moment the step is entered.
 */
using UnityEngine;

using System.Xml;
public class ActOverStory : ActionBase
{
    private bool m_Show;
    public ActOverStory(int pStoryId, int pIndex,XmlNode pNode)
    {
        m_Show = XMLManager.GetInt(pNode, "show",0)==1?true:false;

    }

    public override void EntryAction()
    {
        base.EntryAction();
        FinishAction();
    }
}
