/*
 * Persisted contest state: daily free entries per currency, the win count, claim flags, the
 * player's rank entry and a cached leaderboard list. GetFreeCount first runs a refresh. When
 * NetDataSave.Check_Rank_update rejects the stored timestamp, the refresh reloads free counts from
 * the JSON config, clears the win count and claim flags, and stamps today's midnight.
 * MinusFreeCount and AddWinCount then change these counts during settlement.
 */
using UnityEngine;

using System.Collections.Generic;
using System;

public class ContestSave : SaveBase
{
    /// <summary>
    /// Checked by NetDataSave.Check_Rank_update to decide whether the daily counts are reset.
    /// </summary>
    public double contestTs;
    public int diamondFreeCount;
    public int coinFreeCount;
    public int contestWinCount;

    public int contestScore;
    public List<RankGetResponce> contestList;
    public RankGetResponce myContestRankInfo;

    /// <summary>
    /// 用于记录有没有竞技胜利成功后领取钻石
    /// </summary>
    public bool isGetDiamond;
    /// <summary>
    /// 用于记录有没有竞技胜利成功后领取金币
    /// </summary>
    public bool isGetCoin;

    /// <summary>
    /// 记录竞技到要求的时间
    /// </summary>
    /// <param name="hour"></param>
    public void SetContestTs(int hour = 0)
    {
        // Stores a timestamp for today at the given hour with zero minutes and seconds; the
        // default of 0 is the start of today.
        DateTime date = DateTime.Now;
        DateTime list = new DateTime(date.Year, date.Month, date.Day, hour, 0, 0);
        this.contestTs = HttpUtility.GetTimeStamp(list);
    }

    /// <summary>
    /// 获取竞技免费次数
    /// </summary>
    /// <returns></returns>
    public int GetFreeCount(MoneyType type)
    {
        SetFreeCount();
        //设置初始化数值

        if (type == MoneyType.Coin)
        {
            return this.coinFreeCount;
        }

        if (type == MoneyType.Diamond)
        {
            return this.diamondFreeCount;
        }
        // Returns -1 for any other money type.
        return -1;
    }

    /// <summary>
    /// 获取竞技连胜次数
    /// </summary>
    /// <returns></returns>
    public int GetWinCount()
    {
        return this.contestWinCount;
    }

    public void ClearWinCount()
    {
        this.contestWinCount = 0;
    }

    /// <summary>
    /// 竞技结果上传返回数据
    /// </summary>
    /// <param name="post"></param>
    public void SaveMyContestScore(UploadContestScorePostResponse post)
    {
    }

    /// <summary>
    /// Each count is floored at 0, so further calls at zero change nothing.
    /// </summary>
    public void MinusFreeCount(MoneyType type)
    {
        if (type == MoneyType.Coin)
        {
            this.coinFreeCount--;
            if (coinFreeCount < 0)
            {
                coinFreeCount = 0;
            }
        }
        if (type == MoneyType.Diamond)
        {
            this.diamondFreeCount--;
            if (diamondFreeCount < 0)
            {
                diamondFreeCount = 0;
            }
        }
    }

    public void AddWinCount()
    {
        this.contestWinCount++;
    }

    /// <summary>
    /// Creates a fresh rank entry and list, which GetPlayerContestScore and settlement dereference.
    /// </summary>
    public override void Init()
    {
        base.Init();
        contestList = new List<RankGetResponce>();
        myContestRankInfo = new RankGetResponce();
        isGetCoin = false;
        isGetDiamond = false;
    }

    /// <summary>
    /// Both configs are parsed on every call, even when no reset follows.
    /// </summary>
    private void SetFreeCount()
    {
        //数据更新(与时间戳解绑)
        ContestCondition tInstance_jb = JsonManager.StringToObject<ContestCondition>(Config.JinJiCoinPeiZhi);
        ContestCondition tInstance_zs = JsonManager.StringToObject<ContestCondition>(Config.JinJiDiamondPeiZhi);
        //网上获取排行榜数据
        if (!NetDataSave.Check_Rank_update(this.contestTs))
        {
            // The reset refills free entries from config and clears the win count and both claim
            // flags. SetContestTs then marks today, so the check passes until it next fails.
            this.diamondFreeCount = tInstance_zs.freeCount;
            this.coinFreeCount = tInstance_jb.freeCount;
            this.contestWinCount = 0;

            this.isGetDiamond = false;
            this.isGetCoin = false;
            //置0大于time.now
            SetContestTs();
        }
    }

    public void SetContestList(List<RankGetResponce> list)
    {
        if (contestList == null)
        {
            contestList = new List<RankGetResponce>();
        }
        contestList.Clear();
        contestList = list;
    }

    public List<RankGetResponce> GetContestList()
    {
        return contestList;
    }

    private void Check_contestrank_replace()
    {
        long id = Save.GetNetData().GetMyId();
        bool bSave = false;

        myContestRankInfo.uid = id;
        for (var i = 0; i < contestList.Count; ++i)
        {
            if (contestList[i].uid == id)
            {
                contestList[i] = myContestRankInfo;
                RankGetResponce.SortByScore(contestList);
                bSave = true;
            }
        }

        if (!bSave)
        {
            contestList.Add(myContestRankInfo);
            RankGetResponce.SortByScore(contestList);
            contestList.RemoveAt(contestList.Count - 1);
        }
    }


    /// <summary>
    /// 得到玩家竞技场分数
    /// </summary>
    /// <returns></returns>
    public int GetPlayerContestScore()
    {
        return myContestRankInfo.score;
    }
}
