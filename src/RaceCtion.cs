/*
 * A race won only by first place: Grogress gives gold at rank 1 and fails at any other rank. Start
 * polls the ranking through GKTime and aims the chase marker at the first NPC's head.
 * EndOfCondition runs the base handling and then hides the marker.
 */
using UnityEngine;

public class RaceCtion : Condition {

    public RaceCtion(GKType pGKType, Level pLevel)
    {
        maxType = 1;
        gkType = pGKType;
        Init(pLevel);
        // targetCount is fixed at 2 regardless of the level's pass value.
        targetCount = 2;
    }


    public override GKRewardLevel Grogress()
    {
        curCount = NPCManager.GetRanking();

        if (curCount == 1)
        {
            return GKRewardLevel.gold;
        }
        return GKRewardLevel.notPass;
    }

    public override void EndOfCondition()
    {
        base.EndOfCondition();
        UIManager.GetUI<UIGame>(true).m_UIChasingTarget.SetVisible(false);
    }
    
    void CheckRanKing(bool pReset = true)
    {
        Grogress();
        RefreshCondition();
    }

    public override void Start()
    {
        GKTime.StartUpdate(CheckRanKing, 1);
        var nt=NPCManager.GetFirstNPCActor().NpcModel.transform.Find("Body/Head");
        UIQuestTime l_UIQuestTime=UIManager.GetUI<UIGame>(true).m_UIChasingTarget;
        l_UIQuestTime.SetChasingTarget(nt);
        l_UIQuestTime.SetVisible(true);
    }
}
