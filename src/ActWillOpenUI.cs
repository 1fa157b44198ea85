using System.Xml;

/// <summary>
/// Opens a local window (a reward screen, for example) named in the "ui" child, then finishes.
/// </summary>
public class ActWillOpenUI : ActionBase
{
    private string m_UIName;

    public ActWillOpenUI(int pStoryId, int pIndex, XmlNode pNode)
    {
        Init(pStoryId, pIndex, null, ActionType.WOpenUI);
        m_UIName = XMLManager.GetStr(pNode, "ui", string.Empty);
    }

    public override void EntryAction()
    {
        base.EntryAction();
        UIBase ui = UIManager.GetUIObject(m_UIName);
        if (ui != null)
        {
            ui.Show();
        }
        FinishAction();
    }
}
