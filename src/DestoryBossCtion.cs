/*
 * Grades a battle stage that can only be passed after a boss kill, using elapsed time for the
 * grade. KitMonster counts every kill and latches m_HasKitBoss once a kill of monster type 1
 * arrives. Grogress fails while the player is missing or dead, or before that kill. After it,
 * Grogress grades by the UI's past value, with lower being better.
 */
using UnityEngine;

public class DestoryBossCtion : Condition {
    bool m_HasKitBoss = false;
    public DestoryBossCtion(GKType pGKType,Level pLevel)
    {
        gkType = pGKType;
        Init(pLevel);
        targetCount = pass;
    }

    public override void Start()
    {
        GKManager.InWar = true;
        m_HasKitBoss = false;
    }
    
    public override GKRewardLevel Grogress()
    {
        PlayerObject player = PlayerManager.GetPlayer();
        if (player == null || player.HP <= 0)
            return GKRewardLevel.notPass;

        if (!m_HasKitBoss)
            return GKRewardLevel.notPass;

        // From here curCount holds time instead of the kill count that KitMonster increments.
        curCount = UIManager.GetUI<UIGame>(true).past;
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

    public override void KitMonster(int pMonsterType)
    {
        // Once set, the flag stays true even when later kills are of other types.
        if(!m_HasKitBoss)
            m_HasKitBoss = pMonsterType == 1;

        curCount++;
        EventManager.TriggerEvent(EventKey.GKProgress, false, new object[] { curCount });
    }

	
	public override string GetGKDescribe()
	{
		return cPDes.Replace("{x}",pass.ToString());
	}
}
