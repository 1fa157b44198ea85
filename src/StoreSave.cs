/*
 * Save data listing the purchased one-time store items, keyed by decimal ID string. Save adds each
 * ID once, and a repeated ID is logged and ignored.
 */
using System.Collections.Generic;

using UnityEngine;

public class StoreSave : SaveBase
{
    public Dictionary<string, bool> purchasedNonCosums;

    public override void Init()
    {
        base.Init();

        purchasedNonCosums = new Dictionary<string, bool>();
    }

    public void Save(int id)
    {
        string key = id.ToString();
        if (purchasedNonCosums.ContainsKey(key))
        {
            Debug.Log("不能重复购买相同的消费品id： " + key);
            return;
        }
        purchasedNonCosums.Add(key, true);
    }
}
