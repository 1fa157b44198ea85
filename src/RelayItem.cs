/*
 * Relay item. Its value holds fuel, a buff id and a buff time, separated by ';'. Apply spends the
 * prop runup and refuels. It then restarts play with UseBuff as the callback, which starts the
 * configured buff.
 */
using UnityEngine;
using System.Globalization;

public class RelayItem : ItemBase
{
    private BuffBase m_cBuff; 

    private int m_iBuffId;
    private int m_iBuffTime;
    //增加的油量
    private int m_iFuel;
    //增加油量的比值
    private float m_fFuel;
    private int m_Fuel;

    public RelayItem(int id, string value, bool canUseAtOnce, int type)
        : base(id, value, canUseAtOnce, type)
    {
    }

    public override void Apply()
    {
        base.Apply();
        PlayerInfo.UseRunup(UnlimitGlobal.instance.propRunup.data);
        // Parsed on each Apply, so a fractional fuel value uses the car's current oil capacity.
        this.SetValue();
        UIManager.GetUI<UIGame>().Refuel(-m_Fuel, false);
        GKManager.PlayAgain(true, UseBuff);
    }

    public override void SetValue()
    {
        string[] strValue = this.strValue.Split(';');
        // A whole number is used as-is. For example, "30" gives 30. Otherwise the value is read as
        // a ratio of the tank: "0.5" with oil 200 gives 100.
        if (!int.TryParse(strValue[0], out m_iFuel))
        {
            if (float.TryParse(strValue[0], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out m_fFuel))
            {
                m_Fuel = (int)((float)PlayerInfo.carProperty.oil * m_fFuel);
            }
        }
        else
        {
            m_Fuel = m_iFuel;
        }
        // Needs at least three ';' parts. Index 1 is the buff id and index 2 is the buff time.
        int.TryParse(strValue[1], out m_iBuffId);
        int.TryParse(strValue[2], out m_iBuffTime);
    }

    private void UseBuff(params object[] pawans)
    {
        m_cBuff = BuffFactory.CreateBuff(m_iBuffId, m_iBuffTime);
        m_cBuff.OnBuffStart();
    }
}
