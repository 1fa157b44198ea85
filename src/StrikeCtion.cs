using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Counts destroyed NPC cars whose type is in the level's DestroyCarType list and grades the count,
/// with higher being better. The constructor builds the type list once. Each matching destruction
/// raises curCount and is broadcast through GKProgress.
/// </summary>
public class StrikeCtion : Condition
{
    /// <summary>
    /// Car types that count for this stage; CarType.AllCar in the list makes every type count.
    /// </summary>
    private List<CarType> carTypeList;
    public StrikeCtion(GKType pGKType, Level pLevel)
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
        // With pass 5, copper 6, silver 8 and gold 10, seven cars give copper and four cars fail.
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
        // A car counts if the list holds AllCar or its exact type; an empty list counts nothing.
        if (!carTypeList.Contains(CarType.AllCar) && !carTypeList.Contains(pCarType))
            return;

        curCount++;
        EventManager.TriggerEvent(EventKey.GKProgress, false, new object[] { curCount });
    }
}
