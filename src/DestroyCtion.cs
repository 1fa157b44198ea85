using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Counts destroyed NPC cars whose type is in the level's DestroyCarType list and grades the count,
/// with higher being better. The constructor builds the type list once. Each matching destruction
/// raises curCount and is broadcast through GKProgress.
/// </summary>
public class DestroyCtion : Condition
{
    /// <summary>
    /// Car types that count for this stage, cast from the level's integer array.
    /// </summary>
    private List<CarType> carTypeList;
    public DestroyCtion(GKType pGKType, Level pLevel)
    {
        maxType = 1;
        gkType = pGKType;
        Init(pLevel);
        targetCount = pass;
        carTypeList = new List<CarType>();
        for (int i = 0; i < pLevel.DestroyCarType.Length; ++i)
            carTypeList.Add((CarType)pLevel.DestroyCarType[i]);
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
    
    public override void DestoryNpc(CarType pCarType)
    {
        // A car counts if the list holds CarType.AllCar or its exact type; an empty list counts
        // nothing.
        if (!carTypeList.Contains(CarType.AllCar)&&!carTypeList.Contains(pCarType))
            return;
        
        curCount++;
        EventManager.TriggerEvent(EventKey.GKProgress, false, new object[] { curCount });
    }
}
