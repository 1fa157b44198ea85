using UnityEngine;

/// <summary>
/// Grades a battle stage by elapsed UI time, with lower being better, and fails while the player is
/// missing or dead. Start marks the stage as a war, and NPC destruction is deliberately ignored.
/// </summary>
public class SPTimeCtion : Condition {
	float m_allTime; 

    public SPTimeCtion(GKType pGKType,Level pLevel)
    {
        gkType = pGKType;
        Init(pLevel);	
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

      
		// A missing UI counts as zero time, which grades gold.
		UIGame lUIGame = UIManager.GetUI<UIGame>(true);
        if (lUIGame == null)
        { m_allTime=0; }
        else
        { m_allTime = (int)lUIGame.past; }

        if (m_allTime <= gold)
        {
            return GKRewardLevel.gold;
        }
        else if (m_allTime <= silver)
        {
            return GKRewardLevel.silver;
        }
        else if (m_allTime <= copper)
        {
            return GKRewardLevel.copper;
        }
        else
        {
            return GKRewardLevel.normal;
        }
	}

	
	public override string GetGKDescribe()
	{
		return cPDes.Replace("{x}",pass.ToString());
	} 
    /// <summary>
    /// Overridden empty so destroyed NPCs have no effect on this stage.
    /// </summary>
    public override void DestoryNpc(CarType pCarType)
    {}
}
