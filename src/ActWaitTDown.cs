using System.Xml;

/// <summary>
/// Waits for a count-down: finishes after the seconds in the "time" child.
/// </summary>
public class ActWaitTDown : ActionBase
{
    private float m_Time;

    public ActWaitTDown(int pStoryId, int pIndex, XmlNode pNode)
    {
        Init(pStoryId, pIndex, null, ActionType.WaitTDown);
        m_Time = XMLManager.GetFloat(pNode, "time", 0);
    }

    public override void EntryAction()
    {
        base.EntryAction();
        AfterTime(m_Time);
    }

    public override void OnAfterTime()
    {
        FinishAction();
    }
}
