/*
 * Sorts every store table row into four lists in a single pass during construction. Rows with cost
 * type 4 go to jinfens. Other rows are routed by consume type into coins, diamonds or stores, and
 * rows of any other type are dropped. A row is listed only when it is flagged to show in the store
 * and its ID is not among the purchased one-time items in the save data.
 */
using System.Collections.Generic;

public class StoreAnalysis
{
    public List<StoreItem> coins;
    public List<StoreItem> diamonds;
    public List<StoreItem> stores;
    public List<StoreItem> jinfens;

    public StoreAnalysis()
    {
        coins = new List<StoreItem>();
        diamonds = new List<StoreItem>();
        stores = new List<StoreItem>(6);
        jinfens = new List<StoreItem>();

        int jinfenCostType = 4;
        Dictionary<int, StoreItem> table = CsvTable<StoreItem>.GetTable();
        StoreSave save = Save.GetStoreData();

        foreach (var pair in table)
        {
            PropType type = (PropType)pair.Value.CosumType;
            StoreItem item = pair.Value;
            // The cost type is checked before the consume type, so a cost type of 4 wins even for
            // coin or diamond rows.
            if (item.CostType == jinfenCostType)
            {
                AddSellingItem(save, item, jinfens);
                continue;
            }

            switch (type)
            {
                case PropType.Coin:
                    AddSellingItem(save, item, coins);
                    break;
                case PropType.Diamond:
                    AddSellingItem(save, item, diamonds);
                    break;
                case PropType.Common:
                case PropType.Girl:
                case PropType.Car:
                case PropType.Pack:
                    AddSellingItem(save, item, stores);
                    break;
            }
        }
    }

    private void AddSellingItem(StoreSave save, StoreItem item, List<StoreItem> kinds)
    {
        if (item.IsShowInStore)
        {
            // The key is the ID as a decimal string, the same form that StoreSave.Save writes.
            string key = item.ID.ToString();
            if (!save.purchasedNonCosums.ContainsKey(key))
            {
                kinds.Add(item);
            }
        }
    }
}
