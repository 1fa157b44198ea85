using UnityEngine;

/// <summary>
/// An endless stage condition that always grades as normal and can randomly set up a special
/// section as the player travels. CheckEnterSpecial tracks the player's position against a stored
/// reference point. It rolls a configured chance and, on success, places custom prop 1017 ahead of
/// the player. It then waits for a timed callback before it can roll again.
/// </summary>
public class EndlessCtion : Condition {

    public EndlessCtion(GKType pGKType, Level pLevel)
    {
        maxType = 1;
        gkType = pGKType;
        Init(pLevel);
    }


    public override GKRewardLevel Grogress()
    {
        return GKRewardLevel.normal;
    }
    float m_Dis;
    public override void Start()
    {

    }
    bool m_InWaitEnter = false;
    float m_LastMoveLen = 0;
    void CheckEnterSpecial()
    {
        if (m_InWaitEnter)
            return;
        if (GKManager.CurGKObject() == null)
            return;

        if (PlayerManager.GetPlayer() == null)
            return;

        // While the player is inside a special section, the reference point follows the player.
        if (SectionMgr.inSpecial)
        {
            m_LastMoveLen = PlayerManager.GetPlayer().Position();
            return;
        }


        m_Dis = PlayerManager.GetPlayer().Position() - m_LastMoveLen;

        m_Dis -= Config.EndLessSheJi[0];

        if (m_Dis >= -Config.EndLessSheJi[0])
        {
            m_LastMoveLen = PlayerManager.GetPlayer().Position() - m_Dis;
            // A roll using Config.EndLessSheJi[1] against 100 decides whether the prop is placed.
            if (ToolMath.InProb(Config.EndLessSheJi[1], 100))
            {
                // No entry is set up while IsDieSprint is set.
                if (!ItemManager.Instance.IsDieSprint)
                {
                    // m_InWaitEnter blocks further checks until EnterSpecial clears it.
                    m_InWaitEnter = true;
                    int lEnterDis = (int)(PlayerManager.GetPlayer().Position() - m_Dis);
                    Debug.Log("Dis2:" + lEnterDis + "/Dis1:" + m_Dis);
                    PropBirthMgr.Instance.SetCustomBirth(1017, lEnterDis);
                    TimeManager.AddTimeBack(EnterSpecial, 0, 2, 1);
                }
            }
        }
    }

    void EnterSpecial(object[] args)
    {
        m_InWaitEnter = false;
        // Removing the callback keeps it from firing again.
        TimeManager.RemoveTimeBack(EnterSpecial);

    }
}
