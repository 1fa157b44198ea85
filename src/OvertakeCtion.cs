using UnityEngine;

/// <summary>
/// Counts overtakes and grades the count, with higher being better and anything below pass failing.
/// Each OverTakeCar call adds one and refreshes progress.
/// </summary>
public class OvertakeCtion : Condition
{
    public OvertakeCtion(GKType pGKType, Level pLevel)
    {
        maxType = 1;
        gkType = pGKType;
        Init(pLevel);
        targetCount = pass;
    }

    public override GKRewardLevel Grogress()
    {
        if (curCount < pass)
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

        return cPDes.Replace("{x}", pass.ToString());
    }


    public override void OverTakeCar(int pCount)
    {
        // pCount is ignored, so every call counts exactly one overtake.
        curCount += 1;
        RefreshCondition();
    }
}
