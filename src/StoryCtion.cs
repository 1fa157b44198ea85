using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ends a story stage when a story finishes. The constructor keeps the positive ids from the
/// level's EndStoryId. FinishStory stops the stage on a forced finish, on an empty list, or on a
/// listed id. The grade is always normal.
/// </summary>
public class StoryCtion : Condition {

    public StoryCtion(GKType pGKType, Level PLevel)
    {
        gkType = pGKType;
        Init(PLevel);
        m_EndStoryIdList = new List<int>();
         var array = PLevel.EndStoryId;
            for (int i = 0; i < array.Length; ++i)
            {
                // Zero and negative ids are skipped, so an array holding only such values leaves
                // the list empty and then any finished story ends the stage.
                if (array[i] > 0)
                    m_EndStoryIdList.Add(array[i]);
            }
    }
    List<int> m_EndStoryIdList;
    public override GKRewardLevel Grogress()
    {
        return GKRewardLevel.normal;
    }

    public override void FinishStory(int pStoryId,bool pFixFinish)
    {
        //pFixFinish是否为强行结束
        if (pFixFinish || m_EndStoryIdList.Count <= 0 || m_EndStoryIdList.Contains(pStoryId))
        {
            GKManager.GKStop(true);
        }
    }
}
