using UnityEngine;

/// <summary>
/// Grades an evasion stage where the player may hit NPCs only a limited number of times; the grade
/// comes from elapsed UI time, with lower being better. HitNpc counts hits, shows and broadcasts
/// the chances left, and on the last allowed hit marks failure and schedules a stage stop.
/// EndOfCondition reports the result and blocks further hits until AfterRevive clears the failure
/// and end flags.
/// </summary>
public class EludeCtion : Condition {

    public EludeCtion(GKType pGKType,Level pLevel)
    {
        maxType = 0;
        gkType = pGKType;
        Init(pLevel);
        // A pass of zero or less falls back to three allowed hits.
        targetCount = pass <= 0 ? 3 : pass;
        m_IsEndOfCtion = false;
    }

    bool m_HitNpc = false;
    int m_HitCount = 0;
	int m_LessHitCount; //剩余被撞次数
    bool m_IsEndOfCtion;

    public override void Start()
    {
        m_HitNpc = false;
        m_IsEndOfCtion = false;
		m_LessHitCount = (int)targetCount;
		EventManager.TriggerEvent(EventKey.GKProgress, false, new object[] { m_LessHitCount });
    }


    public override GKRewardLevel Grogress()
    {
        // curCount always holds time here, whether or not the player has failed.
        curCount = (int)UIManager.GetUI<UIGame>(true).past;

        if (m_HitNpc)
        {
            return GKRewardLevel.notPass;
        }
        else if (curCount <= gold)
        {
            return GKRewardLevel.gold;
        }
        else if (curCount <= silver)
        {
            return GKRewardLevel.silver;
        }
        else if (curCount <= copper)
        {
            return GKRewardLevel.copper;
        }
        else
        {
            return GKRewardLevel.normal;
        }
    }

    public override void HitNpc()
    {
        if (m_IsEndOfCtion)
            return;
        m_HitCount++;
        // With targetCount 3, hits one and two warn with 2 and then 1 chance left, and hit three
        // fails the stage.
        if (m_HitCount >= targetCount)
        {
            m_HitNpc = true;
            // Removing before adding keeps just one pending stop callback.
            TimeManager.RemoveTimeBack(DoStopGK);
            TimeManager.AddTimeBack(DoStopGK, 0,1,1);
        }
		else 
		{
			m_LessHitCount = (int)(targetCount -m_HitCount );
			Debug.Log("Less Count:"+m_LessHitCount);
			if(m_LessHitCount>0)
			{
				string hhh;
				if(m_LessHitCount>1)
					hhh= string.Format("还剩{0}次撞击机会",m_LessHitCount);
				else 
					hhh="最后1次机会了！";
				UIManager.GetUI<UIGame>(true).warning.Show(hhh);
			}
        }
		EventManager.TriggerEvent(EventKey.GKProgress, false, new object[] { m_LessHitCount });
    }

    public override void EndOfCondition()
    {
        GKRewardLevel lReward = Grogress();

        // A failed run reports zero time.
        float lTime = curCount;
        if (lReward == GKRewardLevel.notPass)
            lTime = 0;
        if (lReward != GKRewardLevel.notPass)
        {
            TaskDispose.UpgradeMatchCount(1);
        }
        else
        {
            StoryManager.FailGK();
        }
        m_IsEndOfCtion = true;
        GKManager.FinishGK(lReward, GetCurGrade(lReward), lTime, IsMaxLevel());
    }

    void DoStopGK(object[] pArgs)
    {
        GKManager.GKStop(true);
    }

    public override void AfterRevive()
    {
        // Clears the failure and end flags so the stage can be graded and hit again after
        // reviving.
        m_HitNpc = false;
        m_IsEndOfCtion = false;
    }
}
