/*
 * Grades a collection stage from the level's GetItem text, which lists item ids and required
 * amounts. The constructor parses that text into GatherItem entries. PickupProp raises the
 * matching entry's count and refreshes progress. Grogress rebuilds the totals from all entries on
 * each call before grading, with higher being better.
 */
using System;
using System.Collections.Generic;
public class GatherCtion : Condition
{
    public GatherCtion(GKType pGKType, Level pLevel)
    {
        maxType = 1;
        gkType = pGKType;
        Init(pLevel);
        gatherItemList = new List<GatherItem>();
        // Entries are split on ';' and each key from its value on '*'.
        var dic = CsvDispose.StrToDictIntInt(pLevel.GetItem, ';', '*');
        foreach (var kv in dic)
        {
            var p = new GatherItem(kv.Key, kv.Value);
            gatherItemList.Add(p);
        }
        // Run once so targetCount is filled in before GetGKDescribe uses it.
        Grogress();
    }
    public List<GatherItem> gatherItemList { private set; get; }

    public override string GetGKDescribe()
    {
        return cPDes.Replace("{x}", targetCount.ToString());
    }

    public override void PickupProp(int pPropId)
    {
        foreach (var p in gatherItemList)
        {
            // Each id matches at most one entry, since entries come from dictionary keys.
            if (p.itemId != pPropId)
                continue;
            p.curCount++;
            RefreshCondition();
        }
    }

    public override GKRewardLevel Grogress()
    {
        // Totals are rebuilt from scratch: entries needing 2 and 3 with 1 and 3 picked give 4 of
        // 5, which is notPass.
        targetCount = 0;
        curCount = 0;
        foreach (var p in gatherItemList)
        {
            targetCount += p.targetCount;
            curCount += p.curCount;
        }

        if (curCount < targetCount)
        {
            return GKRewardLevel.notPass;
        }
        else if (curCount >= gold)
        {
            return GKRewardLevel.gold;
        }
        else if (curCount >= silver)
        {
            return GKRewardLevel.silver;
        }
        else if (curCount >= copper)
        {
            return GKRewardLevel.copper;
        }
        else
        {
            return GKRewardLevel.normal;
        }
    }
}
