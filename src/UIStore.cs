/*
 * Store screen that loads the configured store list, plus static helpers that grant a gift pack
 * and check whether an item may be bought.
 */
using UnityEngine;

public class UIStore : UIStoreBase
{
	public override void LoadItems()
	{
        Load(StoreSystem.analysis.stores);
	}
    /// <summary>
    /// 获得礼包
    /// </summary>
    public static void GetGiftPack(int packID)
    {
        if (!PropManager.IsExistProp(packID))
        {
            // Unknown pack IDs are ignored, with nothing granted or saved.
            return;
        }

        UIGlobal.OwnPropDirect(packID, 1, true, "礼包获取");

        UIKeFuPopup uiKeFuPopup = UIManager.GetUI<UIKeFuPopup>(true);
        if (uiKeFuPopup != null)
        {
            uiKeFuPopup.Clear();
        }
        Save.SaveData();
    }

    /// <summary>
    /// 是否可以购买礼包
    /// </summary>
    public static bool CheckPresent(int saleID)
    {
        StoreItem item = CsvTable<StoreItem>.GetRow(saleID);
        bool ok = true; //是否可购买
        string itemid = item.ID.ToString();
        // Consumables can always be bought; a non-consumable is blocked once its ID string is in
        // purchasedNonCosums.
        if (item.IsNonCosum)
        {

            bool success = Save.GetStoreData().purchasedNonCosums.ContainsKey(itemid);
            if (success)
            {
                ok = false;
            }
        }
        return ok;
    }
}
