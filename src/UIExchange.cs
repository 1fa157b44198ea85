/*
 * Recharge screen. It builds the coin and diamond stores from StoreAnalysis and flattens their
 * entries into one list, coins first. topCoin and topDiamond hold the last index of each block.
 * FindRightPay returns the first entry of the needed currency whose count covers the amount, and
 * falls back to that block's last entry.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 充值界面
/// </summary>
public class UIExchange : MonoBehaviour
{
    public UIMoneyStore coin;
    public UIMoneyStore diamond;

    public const int TimesRewardFirstTime = 2;

    private List<ExchangeItem> items;

    public static int topDiamond;
    public static int topCoin;

    public void OnLoad()
    {
        items = new List<ExchangeItem>();

        coin.OnLoad(StoreSystem.analysis.coins);
        diamond.OnLoad(StoreSystem.analysis.diamonds);

        items.AddRange(coin.items);
        // If no coin items exist this is -1, and the diamond block starts at 0.
        topCoin = items.Count - 1;
        items.AddRange(diamond.items);
        topDiamond = items.Count - 1;
    }

    /// <summary>
    /// 根据赠送的物品寻找到应该充值多少钱
    /// </summary>
    /// <param name="type"></param>
    /// <param name="needed"></param>
    /// <returns></returns>
    public ExchangeItem FindRightPay(MoneyType type, int needed)
    {
        int cusum = type == MoneyType.Coin ? 6 : 7;
        int index = -1;
        //找到第一个填充砖石数量大于等于其数量的物品
        index = items.FindIndex(one => one.data.CosumType == cusum && one.data.Count >= needed);

        if(index < 0)
        {
            if (type == MoneyType.Coin)
            {
                index = topCoin;
            }
            else
            {
                index = topDiamond;
            }
        }
        return items[index];
    }
}
