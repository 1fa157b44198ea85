/*
 * Item with no behaviour beyond ItemBase.Apply.
 */
using UnityEngine;

public class SpecialLevelItem : ItemBase
{
    public SpecialLevelItem(int id, string value, bool canUseAtOnce, int type)
        : base(id, value, canUseAtOnce, type)
    {
    }

    public override void Apply()
    {
        base.Apply();
    }
}
