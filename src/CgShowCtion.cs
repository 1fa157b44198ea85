/*
 * A stage condition with no goal; its progress always grades as normal.
 */
using UnityEngine;

public class CgShowCtion : Condition {

    public CgShowCtion(GKType pGKType,Level PLevel)
    {
        gkType = pGKType;
        Init(PLevel);
    }

    public override GKRewardLevel Grogress()
    {
        return GKRewardLevel.normal;
    }
}
