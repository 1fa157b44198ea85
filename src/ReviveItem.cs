using UnityEngine;
using System.Globalization;

/// <summary>
/// Revive die item: adds fuel from ReviveGroup row 2 and restarts the run, with no buff.
/// </summary>
public class ReviveItem : ItemBase
{
    private int m_Fuel;
    //复活花费的货币
    private int m_Price;

    public ReviveItem(int id, string value, bool canUseAtOnce, int type)
        : base(id, value, canUseAtOnce, type)
    {
    }

    public override void Apply()
    {
        // The revive is paid on UIRevive: it spends no prop (its id 1001 is the sprint's).
        // Parsed on each Apply, so a change in tank size between runs is picked up.
        this.SetValue();
        PlayerInfo.UseRunup(UnlimitGlobal.instance.selfRunup.data);
        UIManager.GetUI<UIGame>().Refuel(-m_Fuel, false);
        GKManager.PlayAgain(true);
    }

    /// <summary>
    /// A whole number is absolute fuel; a decimal is a fraction of carProperty.oil, e.g. 0.3 × 150
    /// = 45. If neither parses, m_Fuel keeps its previous value.
    /// </summary>
    public override void SetValue()
    {
        int res = 0;
        if (!int.TryParse(CsvTable<ReviveGroup>.GetRow(2).Fuel, out res))
        {
            float ir = 0f;
            if (float.TryParse(CsvTable<ReviveGroup>.GetRow(2).Fuel, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out ir))
            {
                m_Fuel = (int)((float)PlayerInfo.carProperty.oil * ir);
            }
        }
        else
        {
            m_Fuel = res;
        }
    }
}
