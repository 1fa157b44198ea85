/*
 * Grades a battle stage by the number of monsters killed. KitMonster counts every kill of any type
 * and broadcasts the count. Grogress fails while the player is missing or dead, or while the count
 * is below pass, and otherwise grades from gold downward.
 */
using UnityEngine;

public class DestoryMSCtion : Condition {

    public DestoryMSCtion(GKType pGKType,Level pLevel)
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

        // With pass 10, copper 12, silver 15 and gold 20, sixteen kills give silver and nine kills
        // fail.
        if (curCount < pass)
            return GKRewardLevel.notPass;

        if (curCount >= gold)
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

    public override void KitMonster(int pMonsterType)
    {
        curCount++;
        EventManager.TriggerEvent(EventKey.GKProgress, false, new object[] { curCount });
    }

	
	public override string GetGKDescribe()
	{
		return cPDes.Replace("{x}",pass.ToString());
	}
}
