using UnityEngine;

/// <summary>
/// Grades a battle stage by the player's remaining health percentage, with higher being better.
/// Start marks the stage as a war and broadcasts a full 100. Each monster hit recomputes the
/// percentage from HP and MaxHP, clamps it at zero and broadcasts it.
/// </summary>
public class LessHPCtion : Condition {

    public LessHPCtion(GKType pGKType,Level pLevel)
    {
        gkType = pGKType;
        Init(pLevel);
    }

    public override void Start()
    {
        GKManager.InWar = true;
        EventManager.TriggerEvent(EventKey.GKProgress, false, new object[] { 100.0f });
    }

    public override GKRewardLevel Grogress()
    {
        PlayerObject player = PlayerManager.GetPlayer();
        if (player == null || player.HP <= 0)
        {
            return GKRewardLevel.notPass;
        }

        // The cast truncates: HP 45 of MaxHP 60 gives 75, which passes a gold threshold of 75.
        int percent = (int)(player.HP * 100f / player.MaxHP);
        if (percent >= gold)
        {
            return GKRewardLevel.gold;
        }
        else if (percent >= silver)
        {
            return GKRewardLevel.silver;
        }
        else if (percent >= copper)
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
        PlayerObject player = PlayerManager.GetPlayer();
        if (player == null)
            return;
        curCount = (int)(player.HP * 100f / player.MaxHP);
        // Health below zero would give a negative percentage, so it is clamped for display.
        if (curCount < 0)
            curCount = 0;
        EventManager.TriggerEvent(EventKey.GKProgress, false, new object[] { curCount });
    }
	
	public override string GetGKDescribe()
	{
		return cPDes.Replace("{x}",pass.ToString());
	}
}
