/*
 * Turns a level's reward columns into item lists and pays them out at the end of a level. The
 * constructor parses the gold, silver, copper and first-clear strings. DoReward rolls the list
 * that matches the medal and adds the first-clear roll once per level through the save flag. It
 * then updates task counters and raises the GKReward event with everything granted. The display
 * helpers expand the same lists into flat id lists without rolling any probabilities.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One parsed reward entry; prob is a percent chance out of 100, used when rolling.
/// </summary>
public class RewardItem
{
    /// <summary>
    /// 道具Id
    /// </summary>
    public int propId;
    /// <summary>
    /// 数量
    /// </summary>
    public int propNum;
    /// <summary>
    /// 概率
    /// </summary>
    public int prob;

    public RewardItem() { }
}

public class Reward
{
    private Dictionary<int, int> m_GoldDict;
    private Dictionary<int, int> m_SilverDict;
    private Dictionary<int, int> m_CopperDict;
    private Dictionary<int, int> m_FirstDict;

    private List<int> m_HasGetPropIds;

    public Reward(Level pLevel)
    {
        m_GoldDict = new Dictionary<int, int>();
        m_SilverDict = new Dictionary<int, int>();
        m_CopperDict = new Dictionary<int, int>();
        m_FirstDict = new Dictionary<int, int>();
        baseCoin = pLevel.RewardCoin;
        goldItemList = ToRewardItemList(pLevel.RewardGold);
        silverItemList = ToRewardItemList(pLevel.RewardSilver);
        copperItemList = ToRewardItemList(pLevel.RewardCopper);
        firstItemList = ToRewardItemList(pLevel.RewardFirst);
    }

    /// <summary>
    /// 基础金钱奖励
    /// </summary>
    public int baseCoin { get; private set;}

    /// <summary>
    /// 金牌奖励列表
    /// </summary>
    public List<RewardItem> goldItemList { get; private set; }
    /// <summary>
    /// 银牌奖励列表
    /// </summary>
    public List<RewardItem> silverItemList { get; private set; }

    /// <summary>
    /// 铜牌奖励列表
    /// </summary>
    public List<RewardItem> copperItemList { get; private set; }

    /// <summary>
    /// 首通奖励列表
    /// </summary>
    public List<RewardItem> firstItemList { get; private set;}

    /// <summary>
    /// 真正发奖
    /// </summary>
    public Dictionary<int, int> DoReward(GKRewardLevel pRewardLevel, string pGradeMsg, bool pIsMaxLevel, int pGKId)
    {
        // The list is picked by medal: gold, silver and copper also add 3, 2 or 1 stars, while
        // notPass and normal get an empty medal reward.
        Dictionary<int, int> curReward = null;
        Dictionary<int, int> firstReward = new Dictionary<int, int>();

        if (pRewardLevel == GKRewardLevel.gold)
        {
            curReward = GetCurReward(goldItemList, true);
            TaskDispose.UpgradeStars(3);
        }else if(pRewardLevel == GKRewardLevel.silver)
        {
            curReward = GetCurReward(silverItemList, true);
            TaskDispose.UpgradeStars(2);
        }
        else if (pRewardLevel == GKRewardLevel.copper)
        {
            curReward = GetCurReward(copperItemList, true);
            TaskDispose.UpgradeStars(1);
        }else
        {
            curReward = new Dictionary<int, int>();
        }

        // Any passing level, normal included, can take the first-clear roll, but only while the
        // save flag is still set. The flag is cleared even if every roll misses.
        if (pRewardLevel != GKRewardLevel.notPass && Save.GetGKData().GetSaveData(pGKId).GetCanGetReward())
        {
            firstReward = GetCurReward(firstItemList, true);
            Save.GetGKData().GetSaveData(pGKId).SetCanGetReward(false);
        }

        // Copies the medal reward before the first-clear merge, so the returned map excludes
        // first-clear items while the event gets the merged total; e.g. medal {5:2} and first
        // {5:1, 8:1} return {5:2} and send {5:3, 8:1}.
        Dictionary<int, int> pAddProps = new Dictionary<int, int>();
        foreach (KeyValuePair<int, int> kv in curReward)
        {
            pAddProps.Add(kv.Key, kv.Value);
        }
        
        foreach (KeyValuePair<int, int> kv in firstReward)
        {
            if (curReward.ContainsKey(kv.Key))
            {
                curReward[kv.Key] = curReward[kv.Key] + kv.Value;
            }
            else
            {
                curReward.Add(kv.Key, kv.Value);
            }
        }

        if(pRewardLevel != GKRewardLevel.notPass)
        {
            TaskDispose.UpradeWinLevel(pGKId);
        }

        // Base coin is paid for any passing level and is zero on failure.
        int pBaseCoin = pRewardLevel == GKRewardLevel.notPass ? 0 : baseCoin;
        Debug.Log("GKId:" + pGKId + "/Level:" + pRewardLevel);
        EventManager.TriggerEvent(EventKey.GKReward, false,pRewardLevel, pBaseCoin, curReward, pGradeMsg, pIsMaxLevel, pGKId);
        return pAddProps;
    }

    /// <summary>
    /// Lists are expanded without probability rolls, so they show every possible item.
    /// </summary>
    public Dictionary<GKRewardLevel, List<int>> GetRewardDataAll()
    {
        Dictionary<GKRewardLevel, List<int>> pResult = new Dictionary<GKRewardLevel, List<int>>();
        pResult.Add(GKRewardLevel.copper, GetRewardList(copperItemList, false));
        pResult.Add(GKRewardLevel.silver, GetRewardList(silverItemList, false));
        pResult.Add(GKRewardLevel.gold, GetRewardList(goldItemList, true));
        return pResult;
    }

    public List<int> GetRewardData(GKRewardLevel pGKRewardLevel)
    {
        List< RewardItem > pItemList = null;
        switch (pGKRewardLevel)
        {
            case GKRewardLevel.gold:
                pItemList = goldItemList;
                break;
            case GKRewardLevel.silver:
                pItemList = silverItemList;
                break;
            case GKRewardLevel.copper:
                pItemList = copperItemList;
                break;
            default:
                pItemList = new List<RewardItem>();
                break;
        }

        return GetRewardList(pItemList, pGKRewardLevel == GKRewardLevel.gold);
    }

    /// <summary>
    /// 转成奖励列表
    /// </summary>
    private List<RewardItem> ToRewardItemList(string pValue)
    {
        List<RewardItem> pResult = new List<RewardItem>();
        if (string.IsNullOrEmpty(pValue))
        {
            return pResult;
        }
        // Entries are separated by ';' and fields by ':'. For example, "1001:5:50;1002" gives item
        // 1001, count 5 at 50 percent, and item 1002, count 1 at 100 percent.
        string[] ritems = pValue.Split(new char[] { ';' });
        foreach (string ritem in ritems)
        {
            string[] pParams = ritem.Split(new char[] { ':' });
            if (pParams.Length < 1)
            {
                Debug.LogError("Reward item is error of " + ritem);
                continue;
            }
            RewardItem pRewardItem = new RewardItem();

            // A missing count defaults to 1 and a missing probability to 100, so a bare id is a
            // certain single item.
            pRewardItem.propId = CsvDispose.StringToInt(pParams[0]);
            if (pParams.Length < 2)
            {
                pRewardItem.propNum = 1;
            }else
            {
                pRewardItem.propNum = CsvDispose.StringToInt(pParams[1]);
            }
            if (pParams.Length < 3)
            {
                pRewardItem.prob = 100;
            }else
            {
                pRewardItem.prob = CsvDispose.StringToInt(pParams[2]);
            }

            pResult.Add(pRewardItem);
        }
        return pResult;
    }

    /// <summary>
    /// Stores the caller's list itself; null becomes a new empty list.
    /// </summary>
    public void SetRemoveGoldLevel(List<int> pPropList)
    {
        m_HasGetPropIds = pPropList;
        if (m_HasGetPropIds == null)
        {
            m_HasGetPropIds = new List<int>();
        }
    }

    /// <summary>
    /// 复活后，得到的道具列表
    /// </summary>
    private List<int> GetRewardList(List<RewardItem> pRewardItemList, bool pIsGoldLevel)
    {
        // Repeats each id propNum times, e.g. id 7 with count 3 gives [7, 7, 7]; a count of zero
        // or less adds nothing.
        List<int> pResult = new List<int>();
        foreach (RewardItem pRewardItem in pRewardItemList)
        {
            for (int i = 0; i < pRewardItem.propNum; i++)
            {
                pResult.Add(pRewardItem.propId);
            }
        }
        return pResult;
    }

    private Dictionary<int, int> GetCurReward(List<RewardItem> pRewardItemList, bool pIsGoldLevel)
    {
        Dictionary<int, int> pResult = new Dictionary<int, int>();

        foreach (RewardItem pRewardItem in pRewardItemList)
        {
            // Each entry is rolled on its own. Hits on the same id add up, e.g. two entries of id
            // 7 with counts 2 and 3 that both hit give id 7 a count of 5.
            if (ToolMath.InProb(pRewardItem.prob, 100))
            {

                if (pResult.ContainsKey(pRewardItem.propId))
                {
                    pResult[pRewardItem.propId] = pResult[pRewardItem.propId] + pRewardItem.propNum;
                }
                else
                {
                    pResult[pRewardItem.propId] = pRewardItem.propNum;
                }
            }
            
        }
        return pResult;
    }
}
