/*
 * Runs an elimination race judged by ranking. Start polls NPCManager's ranking once a second to
 * publish progress, and it listens for added time. SetNextDownTime opens each elimination round
 * with the next interval from the level's Orther list. EndWeedOutTime closes the round, either
 * stopping the level or removing an npc and scheduling the next one. Grogress maps the rank to a
 * medal. EndOfCondition locks that verdict, reports it, and removes the polling and the listener.
 */
using UnityEngine;

public class WeedOutCtion : Condition
{

    private bool m_HasFinish;
    private GKRewardLevel m_GKRewardLevel;

    /// <summary>
    /// Round lengths, with ';' between values; once the index reaches the last value, that value
    /// repeats.
    /// </summary>
    private int[] m_TimeList;

    private int m_CurTimeIndex;
    private int m_AddTime;

    /// <summary>
    /// Starts true, so the first round, like any round right after a revive, sends a count of zero.
    /// </summary>
    private bool m_IsRevive = true;

    public WeedOutCtion(GKType pGKType, Level pLevel)
    {
        maxType = 0;
        gkType = pGKType;
        Init(pLevel);

        string pTime = GKDispose.GetValueOf(pLevel.Orther, '|');
        if(string.IsNullOrEmpty(pTime))
        {
            Debug.LogError("GKType of WeedOut Orther can not is null, level id:" + pLevel.ID);
        }
        m_TimeList = CsvDispose.StringToInts(pTime, ';');
    }

    public override GKRewardLevel Grogress()
    {
        if (m_HasFinish)
        {
            return m_GKRewardLevel;
        }

        curCount = NPCManager.GetRanking();

        // A rank above pass fails, and lower ranks earn better medals, e.g. pass 5, gold 1, silver
        // 2, copper 3: rank 2 gives silver, 4 normal, 6 notPass.
        if (curCount > pass)
        {
            m_GKRewardLevel = GKRewardLevel.notPass;
            return m_GKRewardLevel;
        }

        if (curCount <= gold)
        {
            m_GKRewardLevel = GKRewardLevel.gold;
        }
        else if (curCount <= silver)
        {
            m_GKRewardLevel = GKRewardLevel.silver;
        }
        else if (curCount <= copper)
        {
            m_GKRewardLevel = GKRewardLevel.copper;
        }
        else
        {
            m_GKRewardLevel = GKRewardLevel.normal;
        }
        return m_GKRewardLevel;
    }

    public override string GetGKDescribe()
    {
        return cPDes.Replace("{x}", pass.ToString());
    }

    public override void EndOfCondition()
    {
        GKRewardLevel pGkLv = Grogress();
        // Locks the verdict so later Grogress calls return it instead of reading the ranking
        // again.
        m_HasFinish = true;
        float pCurM = curCount;
        if (pGkLv == GKRewardLevel.notPass)
        {
            pCurM = 0;
        }
        if (pGkLv != GKRewardLevel.notPass)
        {
            TaskDispose.UpgradeMatchCount(1);
        }
        else
        {
            StoryManager.FailGK();
        }
        GKManager.FinishGK(pGkLv, GetCurGrade(pGkLv), pCurM, IsMaxLevel());
        GKTime.StopUpdate();

        EventManager.RemoveEvent(EventKey.GKAddTime, DoAddTime);
    }

    private void CheckRanKing(bool pReset = true)
    {
        curCount = NPCManager.GetRanking();
        EventManager.TriggerEvent(EventKey.GKProgress, false, new object[] { curCount, targetCount });
    }

    public override void Start()
    {
        GKTime.StartUpdate(CheckRanKing, 1f);

        EventManager.RegisterEvent(EventKey.GKAddTime, DoAddTime);
    }

    /// <summary>
    /// Keeps only the latest added seconds until the next round sends and clears them; a value that
    /// fails to parse stores 0.
    /// </summary>
    private void DoAddTime(params object[] pArgs)
    {
        int.TryParse(pArgs[0].ToString(), out m_AddTime);
    }

    public override void AfterRevive()
    {
        m_IsRevive = true;
        SetNextDownTime();
    }

    public override void SetNextDownTime()
    {
        int time = m_TimeList[m_CurTimeIndex];
        if (m_CurTimeIndex < m_TimeList.Length - 1)
        {
            m_CurTimeIndex++;
        }
        int downNpcNum;
        
        if (m_IsRevive)
        {
            //复活
            downNpcNum = 0;
        }else
        {
            //自然减
            downNpcNum = NPCManager.GetActorNpcCount() + 2;
        }
        // Cleared here so that only the round right after a revive sends zero.
        m_IsRevive = false;

        EventManager.TriggerEvent(EventKey.StartWeedOut, false, time, m_AddTime, downNpcNum);
        m_AddTime = 0;
    }

    public override void EndWeedOutTime()
    {
        curCount = NPCManager.GetRanking();

        // Two or fewer actor npcs stop the level with false, and a failed removal stops it with
        // true. Otherwise targetCount becomes the remaining actor count plus one and the next
        // round starts.
        if (NPCManager.GetActorNpcCount() <= 2)
        {
            //全部砍掉了
            GKManager.GKStop(false);
        }
        else if (!NPCManager.TryWeedOutNpc())
        {
            //砍不掉了，劝降
            GKManager.GKStop(true);
        }
        else
        {
            targetCount = NPCManager.GetActorNpcCount() + 1;
            //设置下次的时间
            SetNextDownTime();
        }
    }
}
