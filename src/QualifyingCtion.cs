/*
 * Grades a qualifying race by the player's rank and the elapsed UI time. The constructor takes an
 * initial rank. Start polls CheckRanKing through GKTime. Each check recomputes the grade,
 * broadcasts progress and voices a line when the player moves up a place. EndOfCondition caches
 * the final grade, reports the finish with the run time and stops the polling.
 */
using UnityEngine;

public class QualifyingCtion : Condition {
    public QualifyingCtion(GKType pGKType, Level pLevel)
    {
        maxType = 0;
        gkType = pGKType;
        Init(pLevel);
        CheckRanKing(false);
    }

    bool m_HasFinish = false;
    int m_allTime;
    GKRewardLevel m_GKRewardLevel;

    int m_LastIndex = -1;

    public override GKRewardLevel Grogress()
    {
        // After EndOfCondition the cached grade is returned, so the result stays fixed.
        if (m_HasFinish)
            return m_GKRewardLevel;

        curCount = NPCManager.GetRanking();

        // A rank worse than pass fails; with pass 3, fourth place gives notPass.
        if (curCount > pass)
        {
            m_GKRewardLevel = GKRewardLevel.notPass;
            return m_GKRewardLevel;
        }
        else
        {
			
			UIGame lUIGame = UIManager.GetUI<UIGame>(true);
            if (lUIGame == null)
            { m_allTime = 0; }
            else
            { m_allTime = (int)lUIGame.past; }

            // Lower times grade higher: with gold 60, silver 90 and copper 120, a past value of
            // 100 gives copper.
            if (m_allTime <= gold)
            {
                m_GKRewardLevel = GKRewardLevel.gold;
            }
            else if (m_allTime <= silver)
            {
                m_GKRewardLevel = GKRewardLevel.silver;
            }
            else if (m_allTime <= copper)
            {
                m_GKRewardLevel = GKRewardLevel.copper;
            }
            else
            {
                m_GKRewardLevel = GKRewardLevel.normal;
            }
            return m_GKRewardLevel;
        }
    }

    public override string GetGKDescribe()
    {
        return cPDes.Replace("{x}", pass.ToString());
    }

    public override void EndOfCondition()
    {
		
        GKRewardLevel lReward = Grogress();

        // curCount switches from rank to time; m_HasFinish then keeps Grogress from overwriting
        // it.
        curCount = m_allTime;

        m_HasFinish = true;

        float lTime = m_allTime;
        // A failed run reports zero time.
        if (lReward == GKRewardLevel.notPass)
        {
            lTime = 0;
        }
        if (lReward != GKRewardLevel.notPass)
        {
            TaskDispose.UpgradeMatchCount(1);
        }
        else
        {
            StoryManager.FailGK();
        }
        GKManager.FinishGK(lReward, GetCurGrade(lReward), lTime, IsMaxLevel());
        GKTime.StopUpdate();
    }
    

    void CheckRanKing(bool pReset = true )
    {
        Grogress();
        RefreshCondition();

        // The constructor's call skips the voice logic and leaves m_LastIndex at -1.
        if (pReset)
        {
            if (curCount != m_LastIndex)
            {
                if (GirlVoiceControl.instance != null)
                {
                    // A smaller rank number means moving up, such as 3 to 2. The first periodic
                    // check never speaks because no rank is below -1.
                    if (curCount < m_LastIndex)
                    {
                       GirlVoiceControl.instance.Speak(GirlVoiceType.OverOneNpcInQualifying);
                    }
                   
                }
                // The rank is recorded even when no voice control exists.
                m_LastIndex = (int)curCount;
            }
        }
    }

    public override void Start()
    {
        GKTime.StartUpdate(CheckRanKing, 1);
    }
}
