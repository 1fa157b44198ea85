/*
 * Counts how often monsters hit the player in a battle stage and grades the result, with fewer
 * hits earning a better level. Start marks the stage as a war. HitByMonster adds one per hit and
 * broadcasts the count through GKProgress. Once the count reaches targetCount, it schedules a
 * single timed callback that stops the stage.
 */
using UnityEngine;

public class BeHitNumCtion : Condition {

    bool m_InStopGK = false;
    public BeHitNumCtion(GKType pGKType,Level pLevel)
    {
        gkType = pGKType;
        Init(pLevel);
        targetCount = pass;
    }

    public override void Start()
    {
        GKManager.InWar = true;
    }
    
    public override GKRewardLevel Grogress()
    {
        PlayerObject player = PlayerManager.GetPlayer();
        if (player == null || player.HP <= 0)
            return GKRewardLevel.notPass;

        // Reaching the hit limit fails the stage even before the scheduled stop runs; with pass 5,
        // the fifth hit already gives notPass.
        if (curCount >= targetCount)
            return GKRewardLevel.notPass;

        // Thresholds are checked from gold down, so lower counts win: with gold 1, silver 3 and
        // copper 4, two hits give silver.
        if (curCount <= gold)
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

    public override void HitByMonster()
    {
        // Once the stop is scheduled, later hits are neither counted nor allowed to add a second
        // timer.
        if (m_InStopGK)
            return;
        curCount++;
        EventManager.TriggerEvent(EventKey.GKProgress, false, new object[] { curCount });

        if (curCount >= targetCount)
        {
            m_InStopGK = true;
            // The stop runs later through a TimeManager callback rather than inside the hit
            // handler.
            TimeManager.AddTimeBack(TimeToStopGK, 0, 0.5f, 1);
        }
    }

    void TimeToStopGK(object[] pArgs)
    {
        GKManager.GKStop(true);
    }

    public override string GetGKDescribe()
    {
       return  cPDes.Replace("{x}", pass.ToString());
    }
}
