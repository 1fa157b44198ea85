/// <summary>
/// On Apply, uses up the prop, then sets ItemManager's coin multiple to the integer value.
/// </summary>
public class CoinItem : ItemBase
{
    public CoinItem(int id, string value, bool canUseAtOnce, int type) : base(id, value, canUseAtOnce, type)
    {
        SetValue();
    }

    public override void Apply()
    {
        base.Apply();
        ItemManager.Instance.gItemSpec.CoinMultiple = iValue;
    }
}
