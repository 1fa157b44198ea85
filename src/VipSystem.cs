/*
 * Tracks VIP state against a Vip CSV table. The lazily created singleton sorts the rows by VipCost
 * and finds the row for the saved VIP level. It loads that row's bonus multiplier into content and
 * points index at the next row. Cost adds spent money, and reaching the next row's cost can grant
 * VIP and move index on. isTopVip becomes true once index passes the last row.
 */
using UnityEngine;
using System.Collections.Generic;

public class VipContent
{
    public float bonusTimes = 1.0f;

    public void Load(Vip data)
    {
        this.bonusTimes = data.VipBonusTimes;
    }
}

public class VipSystem
{
    public static readonly VipSystem instance = new VipSystem();

    public VipContent content { get; private set; }

    private List<Vip> vips;
    /// <summary>
    /// 当前VIP等级或者可升等级的索引。例：当前VIP等级为0，下个VIP等级为1.
    /// 则该属性为1
    /// </summary>
    int index = -1;

    bool isTopVip = false;

    private VipSystem()
    {
        content = new VipContent();
        OnLoad();
    }

    public float bonusTimes { get { return content.bonusTimes; } }

    public static bool isVipNow { get { return Save.GetPlayerData().isVip; } }

    public void OnLoad()
    {
        if (vips == null)
        {
            var table = CsvTable<Vip>.GetTable();

            vips = new List<Vip>();
            foreach (var val in table)
            {
                vips.Add(val.Value);
            }

            // After sorting by ascending cost, say rows for levels 0, 1 and 2 costing 0, 10 and
            // 50. A saved level of 1 is found at 1, loads that bonus and leaves index at 2. A
            // level missing from the table gives -1, loads nothing and leaves index at 0.
            vips.Sort((one, other) => one.VipCost >= other.VipCost ? 1 : -1);

            //检查服务器的VIP等级
            int vipLevel = Save.GetPlayerData().vipLevel;
            index = vips.FindIndex(one => one.VipLevel == vipLevel);

            if (index >= 0)
            {
                content.Load(vips[index]);
            }

            //用VIP等级确定下面VIP等级的索引值
            index++;

            CheckTopVip();
        }
    }

    /// <summary>
    /// 充值
    /// </summary>
    /// <param name="rmbValue"></param>
    public void Cost(float rmbValue)
    {
        if (isTopVip == false)
        {
            var data = Save.GetPlayerData();
            data.rmb += rmbValue;

            bool check = data.rmb >= vips[index].VipCost;
            if (check)
            {
                // Only a player below VIP level 1 gets a new level and bonus here, and the
                // privileges popup shows 0.4 seconds later. For any player who reached the cost,
                // index still moves on to the next row.
                if (data.isVip == false)
                {
                    data.vipLevel = vips[index].VipLevel;
                    content.Load(vips[index]);

                    //贵族弹开贵族特权
                    TimeManager.AddTimeBack(ShowVIPPopupContent, 0.4f);
                }

                if (index < vips.Count)
                {
                    index++;
                    CheckTopVip();
                }
            }

            RefleshVipStatus();
        }
    }

    void ShowVIPPopupContent(params object[] pArgs)
    {
        InfoPopControl.instance.Pop(InfoPopType.VIPPopupContent);
    }

    void CheckTopVip()
    {
        // index counts the rows already reached, so index equal to the row count means no higher
        // level is left to buy.
        isTopVip = index >= vips.Count;
    }

    public Vip GetCurVip()
    {
        int v = Save.GetPlayerData().vipLevel;
        return vips.Find(one => one.VipLevel == v);
    }

    public Vip nextVip
    {
        get
        {
            // Clamping keeps nextVip on a real row: the last row at top VIP, and the first one if
            // index were below 0.
            int idx = Mathf.Clamp(index, 0, vips.Count - 1);
            return vips[idx];
        }
    }

    public void RefleshVipStatus () {
        UIManager.GetUI<UISellHub>(true).vip.Update();
	}
}
