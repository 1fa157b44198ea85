/*
 * Spends a run-up through PlayerInfo.UseRunup, refuels the game UI by the negated fuel amount from
 * SetValue, then restarts through GKManager.PlayAgain. Apply does not call base.Apply.
 */
using System.Globalization;
public class InviteItem : ItemBase
{
    private int m_Fuel;

    public InviteItem(int id, string value, bool canUseAtOnce, int type) : base(id, value, canUseAtOnce, type)
    {
    }

    public override void Apply()
    {
        PlayerInfo.UseRunup(UnlimitGlobal.instance.friendRunup.data);
        // Parsed at use time rather than in the constructor, so a fractional value scales the oil
        // as it is at that moment.
        SetValue();
        UIGame game = UIManager.GetUI<UIGame>();
        game.Refuel(-m_Fuel, false);
        GKManager.PlayAgain(true, null);
    }

    public override void SetValue()
    {
        int fuel = 0;
        // Value is either an integer fuel amount or a fraction of current oil, so "0.25" with oil
        // 200 gives 50. If neither parses, m_Fuel keeps its previous value, which starts at 0.
        if (!int.TryParse(strValue, out fuel))
        {
           float percent = 0;
           if(float.TryParse(strValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out percent))
            m_Fuel = (int)(PlayerInfo.carProperty.oil * percent);
        }
        else
        {
            m_Fuel = fuel;
        }
        

    }

}
