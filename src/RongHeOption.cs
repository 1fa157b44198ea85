/// <summary>
/// Fusion rule of one grade (an entry of the JSON list in Config.RongHeJson): fusing parts of
/// grade color costs cost in costType money (MoneyType), succeeds with rate percent, and on
/// failure gives failBonus of failType money back.
/// </summary>
public class RongHeOption
{
    public int color;
    public int cost;
    public int costType;
    public int rate;
    public int failType;
    public int failBonus;
}
