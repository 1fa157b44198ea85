using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Enables buttons of the screen the tutorial is on. The "paths" child lists widget paths split by
/// ';'. Finishes at once.
/// </summary>
public class ActUIEnable : ActionBase
{
    private List<string> m_Paths;

    public ActUIEnable(int pStoryId, int pIndex, XmlNode pNode)
    {
        Init(pStoryId, pIndex, null, ActionType.UIEnable);
        m_Paths = new List<string>(XMLManager.GetStr(pNode, "paths", string.Empty).Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries));
    }

    public override void EntryAction()
    {
        base.EntryAction();
        if (Tutorial.instance != null && Tutorial.instance.isEnable)
        {
            Tutorial.instance.SetEnableBtns(m_Paths);
        }
        FinishAction();
    }
}
