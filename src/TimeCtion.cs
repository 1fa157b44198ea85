/*
 * Judges a timed level. The countdown runs in GKTime while DoEachSeconds counts elapsed seconds in
 * m_AllTime, and fewer seconds earn a better medal. Grogress fails the level when there is no
 * player or the countdown has reached zero, and otherwise compares elapsed time with the medal
 * limits. EndOfCondition takes one final verdict, locks it through m_HasFinish, reports it and
 * stops the clock.
 */
using UnityEngine;

public class TimeCtion : Condition
{

    private int m_AllTime;
    private bool m_HasFinish;

    private GKRewardLevel m_GKRewardLevel;

    public TimeCtion(GKType pGKType, Level pLevel)
    {
        maxType = 0;
        gkType = pGKType;
        Init(pLevel);
    }

    public override GKRewardLevel Grogress()
    {
        if (m_HasFinish)
        {
            return m_GKRewardLevel;
        }
        PlayerObject player = PlayerManager.GetPlayer();

        if (player == null)
        {
            m_GKRewardLevel = GKRewardLevel.notPass;
            return m_GKRewardLevel;
        }

        // Between checks, curCount holds the player's position plus 5, not the elapsed time.
        curCount = (int)player.GetPosition() + 5;

        Debug.Log("less time = " + GKTime.CurTime());

        if (GKTime.CurTime() <= 0)
        {
            m_GKRewardLevel = GKRewardLevel.notPass;
            return m_GKRewardLevel;
        }

        // Limits are checked in order, e.g. gold 60, silver 90 and copper 120 with 75 seconds give
        // silver, and 130 seconds give normal.
        if (m_AllTime <= gold)
        {
            m_GKRewardLevel = GKRewardLevel.gold;
        }else if (m_AllTime <= silver)
        {
            m_GKRewardLevel = GKRewardLevel.silver;
        }
        else if (m_AllTime <= copper)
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

    public override void Start()
    {
        m_HasFinish = false;
        GKTime.Start(gameTime);
    }

    public override void DoEachSeconds()
    {
        m_AllTime++;
    }

    public override void EndOfCondition()
    {
        // Clears the lock so the verdict is computed fresh, then sets it so later Grogress calls
        // return this result.
        m_HasFinish = false;
        GKRewardLevel pGkLv = Grogress();
        m_HasFinish = true;
        float pCurM = m_AllTime;
        if(pGkLv == GKRewardLevel.notPass)
        {
            pCurM = 0;
        }
        // On a pass the grade text shows elapsed seconds; on a fail curCount still holds the
        // position, so the failure message uses targetCount minus that value.
        if(pGkLv != GKRewardLevel.notPass) {
            curCount = m_AllTime;
        };
        string pCurGrader = GetCurGrade(pGkLv);
        curCount = m_AllTime;
        if(pGkLv!= GKRewardLevel.notPass)
        {
            TaskDispose.UpgradeMatchCount(1);
        }
        else
        {
            StoryManager.FailGK();
        }
        GKManager.FinishGK(pGkLv, pCurGrader, pCurM, IsMaxLevel());
        GKTime.Stop();
    }

    public override void AfterRevive()
    {
        // Start(0) resumes the countdown with the time left, to which the revive has added its seconds.
        GKTime.Start(0);
        
    }
}
