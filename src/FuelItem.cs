/// <summary>
/// On Apply, uses up the prop, then adds the integer value to PlayerInfo.carProperty.oil.
/// </summary>
public class FuelItem : ItemBase
{
    public FuelItem(int id, string value, bool canUseAtOnce, int type) : base(id, value, canUseAtOnce, type)
    {
        SetValue();
    }

    public override void Apply()
    {
        base.Apply();
        PlayerInfo.carProperty.oil += iValue;
    }
}
