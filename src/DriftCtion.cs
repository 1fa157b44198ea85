using UnityEngine;

/// <summary>
/// Grades a drift stage by a value set from outside through ResetCurCount, with higher being
/// better. The stage fails below targetCount, which is set from pass.
/// </summary>
public class DriftCtion : Condition {

    public DriftCtion(GKType pGKType,Level pLevel)
    {	
		maxType=1;
        gkType = pGKType;
        Init(pLevel);
        targetCount = pass;
    }

    public override GKRewardLevel Grogress()
    {     
        if (curCount < targetCount)
        {
            return GKRewardLevel.notPass;
        }
        else if (curCount >= gold)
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
	
	public override string GetGKDescribe()
	{
		return cPDes.Replace("{x}",pass.ToString());
	}

    public override void ResetCurCount(float pValue)
    {
        // The value is replaced rather than added to, so it can go down; every update is
        // broadcast.
        curCount = pValue;
        EventManager.TriggerEvent(EventKey.GKProgress, false, new object[] { curCount });
    }
    
}
