/*
 * Item whose constructor parses its value immediately and whose Apply copies iValue into the
 * current run's ItemSpec.BuffTime.
 */
using UnityEngine;

public class PropsItem : ItemBase
{
    public PropsItem(int id, string value, bool canUseAtOnce, int type)
        : base(id, value, canUseAtOnce, type)
    {
        this.SetValue();
    }

    public override void Apply()
    {
        base.Apply();
        ItemManager.Instance.gItemSpec.BuffTime = iValue;
    }
}
