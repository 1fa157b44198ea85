/*
 * Builds one currency store page. It sorts the given items by ascending Count and instantiates a
 * prefab per item under the grid. Each entry is loaded with its image name and subscribed to its
 * buy event, which records a pay point pop and starts the purchase. The result handler records
 * success and unsubscribes itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 通过此方法实现货币的商店显示
/// </summary>
public class UIMoneyStore : MonoBehaviour
{
    public GameObject prefab;
    public UIGrid grid;

    public ExchangeItem[] items { get; private set; }

    public void OnLoad(List<StoreItem> datas)
    {
        // Sorts the caller's list in place. The comparer never returns 0, so items with equal
        // counts get no fixed order.
        datas.Sort((one, other) => one.Count < other.Count ? -1 : 1);
        var parent = grid.gameObject;

        items = new ExchangeItem[datas.Count];
        int i = 0;
        foreach (var data in datas)
        {
            var child = NGUITools.AddChild(parent, prefab);

            var item = child.GetComponent<ExchangeItem>();

            string imgName = CsvTable<Img>.GetRow(data.ImgID).Name;
            item.Load(imgName, data);

            item.buy += UIExchange_buy;

            items[i] = item;
            ++i;
        }

        grid.Reposition();
    }

    void UIExchange_buy(int id)
    {
        GameAnalyzeLM.Instance.PayPointUIPOPCount(id);
        UISellHub.Store.dealSuccess += store_dealSuccess;
        UISellHub.Store.Item_buy(id);
    }

    void store_dealSuccess(bool success, int id, int way)
    {
        if (success)
        {
            GameAnalyzeLM.Instance.PayPointPaySuccessCount(id);
        }
        UISellHub.Store.dealSuccess -= store_dealSuccess;
    }
}
