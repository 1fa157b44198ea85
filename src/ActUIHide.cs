using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Hides widgets of the screen the tutorial is on. The "paths" child lists widget paths split by
/// ';'. Finishes at once.
/// </summary>
public class ActUIHide : ActionBase
{
    private List<string> m_Paths;

    public ActUIHide(int pStoryId, int pIndex, XmlNode pNode)
    {
        Init(pStoryId, pIndex, null, ActionType.UIHide);
        m_Paths = new List<string>(XMLManager.GetStr(pNode, "paths", string.Empty).Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries));
    }

    public override void EntryAction()
    {
        base.EntryAction();
        if (Tutorial.instance != null && Tutorial.instance.isEnable)
        {
            Tutorial.instance.HideWidgets(m_Paths);
        }
        FinishAction();
    }
}
