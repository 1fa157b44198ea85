/*
 * Grades a combo stage where higher counts are better. OverTakeCar keeps the best count reported
 * and broadcasts it. Grogress fails below targetCount, which is set from pass, and otherwise
 * checks gold, silver and copper from the highest down.
 */
using UnityEngine;

public class ComboCtion : Condition {

    public ComboCtion(GKType pGKType,Level pLevel)
    {
        maxType = 1;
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
		return cPDes.Replace("{x}",targetCount.ToString());
	}
    
    public override void OverTakeCar(int pCount)
    {
        // Values at or below the current count are ignored, so curCount holds the best combo
        // reached; reports of 4, 2 and 6 leave 6.
        if (pCount <= curCount)
            return;
        curCount = pCount;
        EventManager.TriggerEvent(EventKey.GKProgress, false, new object[] { curCount });
    }
}
