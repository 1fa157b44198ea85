/*
 * Keeps its XML node plus left and right button names and a localized message.
 */
using UnityEngine;

using System.Xml;
public class ActOverTake : ActionBase
{
    public string leftBtn { get; private set; }
    public string rightBtn { get; private set; }
    public string msg { get; private set; }
        
    private XmlNode m_OTNode;
    public ActOverTake(int pStoryId, int pIndex,XmlNode pNode)
    {
        m_OTNode = pNode;

        leftBtn = XMLManager.GetStr(pNode, "leftBtn", string.Empty);
        rightBtn = XMLManager.GetStr(pNode, "rightBtn", string.Empty);
        msg = ToolDispose.GetLangMsg(XMLManager.GetStr(pNode, "msg", string.Empty));
    }

    public override void EntryAction()
    {
        base.EntryAction();
        float pHL = PlayerManager.GetPlayer().GetHorLen();
        // A positive horizontal value picks rightBtn, and zero or negative picks leftBtn. Entry
        // does not finish the step.
        string tmpBtn = pHL > 0 ? rightBtn : leftBtn;
    }
}
