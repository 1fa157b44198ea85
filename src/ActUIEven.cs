using System.Xml;

/// <summary>
/// Goes on only in UI mode: waits until the screen named in the "ui" child is showing, then
/// finishes.
/// </summary>
public class ActUIEven : ActionBase
{
    private string m_UIName;

    public ActUIEven(int pStoryId, int pIndex, XmlNode pNode)
    {
        Init(pStoryId, pIndex, null, ActionType.UIEven);
        m_UIName = XMLManager.GetStr(pNode, "ui", string.Empty);
    }

    public override void EntryAction()
    {
        base.EntryAction();
        UIBase ui = UIManager.GetUIObject(m_UIName, false);
        if (ui != null && ui.InShowing())
        {
            FinishAction();
        }
    }

    public override bool OpenUI(string pUIName)
    {
        if (pUIName != m_UIName)
        {
            return false;
        }
        FinishAction();
        return true;
    }
}
