/*
 * Two actions that act outside BuffInfo: COil sends a fuel change to the game UI, and CNitrogen
 * feeds the nitrogen manager.
 */
using UnityEngine;

public class COil : CAction
{
	float m_Oil;

	public COil(int id):base(id){}

	public override void SetValue(object value)
	{
		m_Oil = (float)value;
	}
	
	public override void Excute ()
	{
        // The cast truncates before the negation: m_Oil 5.7 becomes 5, and Refuel receives -5.
        UIManager.GetUI<UIGame>(true).Refuel(-(int)m_Oil, false);
	}
}

public class CNitrogen : CAction
{
	public CNitrogen(int id):base(id){}
    float m_Nitrogen;

    public override void SetValue(object value)
    {
        m_Nitrogen = (float)value;
    }

    public override void Excute()
    {
        NitrogenMgr.Instance.AddNitrous(m_Nitrogen);
        // When nitrogen is already active, it is stopped and applied again after the amount is
        // added.
        if (NitrogenMgr.Instance.GetIsNitrogen())
        {
            NitrogenMgr.Instance.StopNitrogen();
            NitrogenMgr.Instance.Apply();
        }
    }
}
