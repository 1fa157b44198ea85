/*
 * Grades a chase stage by the player's rank among NPCs and the elapsed time held by the game UI.
 * The constructor takes an initial rank. Start polls CheckRanKing through GKTime and points the
 * chase marker at the first NPC's head. Each check recomputes the grade, broadcasts rank and
 * distance through GKProgress, and voices a line when the player first reaches first place.
 * EndOfCondition freezes the grade, hides the marker, reports the finish and stops the polling.
 */
using UnityEngine;

public class ChaseCtion : Condition
{
    public ChaseCtion(GKType pGKType, Level pLevel)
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
		// After EndOfCondition the cached grade is returned, so later calls cannot change the
		// finished result.
		if(m_HasFinish)
			return m_GKRewardLevel;
			
		curCount = NPCManager.GetRanking();

        // A rank worse than pass fails without reading the time; with pass 3, rank 4 gives
        // notPass.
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

            // Time thresholds favour shorter runs: with gold 60, silver 90 and copper 120, a past
            // value of 75 gives silver.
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
	
    public void UpdateDistance()
    {
        distance = NPCManager.GetDistance();
    }
	
	public override string GetGKDescribe()
	{
		return cPDes.Replace("{x}",pass.ToString());
	}

    public override void EndOfCondition()
    {
        GKRewardLevel lReward = Grogress();

        // curCount switches from rank to time here, after Grogress has used the rank; m_HasFinish
        // then keeps later Grogress calls from overwriting it.
        curCount = m_allTime;
			
        m_HasFinish = true;
        
        float lTime = m_allTime;
        // A failed run reports zero time to FinishGK.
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
        UIManager.GetUI<UIGame>(true).m_UIChasingTarget.SetVisible(false);
        GKManager.FinishGK(lReward, GetCurGrade(lReward), lTime, IsMaxLevel());
        GKTime.StopUpdate();
    }

    void CheckRanKing(bool pReset = true)
    {
        Grogress();
        RefreshCondition();
      
        UpdateDistance();
        // Voice lines play only on the periodic checks, not on the constructor's call, and only
        // when the rank has changed since the last check.
        if (pReset && GirlVoiceControl.instance != null)
        {
            if (curCount != m_LastIndex)
            {
                if (curCount == 1)//成为第1名
                {
                    GirlVoiceControl.instance.Speak(GirlVoiceType.OverAllNpcInChase);
                }
                m_LastIndex = (int)curCount;
            }
        }
    }

    public override void RefreshCondition()
    {
        EventManager.TriggerEvent(EventKey.GKProgress, false, new object[] { curCount, distance });
    }

    public override void Start()
    {
        GKTime.StartUpdate(CheckRanKing, 1);
        var nt=NPCManager.GetFirstNPCActor().NpcModel.transform.Find("Body/Head");
        UIQuestTime l_UIQuestTime=UIManager.GetUI<UIGame>(true).m_UIChasingTarget;
        l_UIQuestTime.SetChasingTarget(nt);
        l_UIQuestTime.SetVisible(true);
    }
}
