/*
 * Spawns oncoming NPCs that drive against the player through a single static instance whose static
 * methods forward to private ones. AddReverseNpc creates at most one pending NPC when every gate
 * passes. UpdateReverseNpc, called on a timer, places that NPC at the start of a copy of the
 * player's current move section, marks it reversed, sends it toward the section end and clears the
 * pending slot. SpawnMoreReverseNpc sets a flag so that the next update instead places up to five
 * NPCs spread along the section across lanes. SetNpcReverseData must supply data before anything
 * spawns, and it also resets the spawn count.
 */
using UnityEngine;

public class NpcReverse : ManagerBase
{

    #region 逆行
    private int m_CurNpcCount;
    private NpcReverseData m_NpcReverseData;
    /// <summary>
    /// Holds the NPC that has been created but not yet placed; while it is set, no new NPC is
    /// created.
    /// </summary>
    private NPCObject m_NpcObject;
    private bool m_InUpdate;
    private static readonly NpcReverse m_Instance = new NpcReverse();

    public static void SetNpcReverseData(NpcReverseData pNpcReverseData)
    {
        m_Instance.m_CurNpcCount = 0;
        m_Instance.m_NpcReverseData = pNpcReverseData;
    }

    public static void AddReverseNpc()
    {
        m_Instance._AddReverseNpc();
    }

    public static void UpdateReverseNpc()
    {
        m_Instance._UpdateReverseNpc();
    }

    public static void SetInUpdate(bool pInUpdate)
    {
        m_Instance.m_InUpdate = pInUpdate;
    }

    private void _AddReverseNpc()
    {
        if (SectionMgr.inSpecial)
            return;
        if (m_NpcReverseData == null)
            return;
        if (StoryManager.InStory)
            return;
        if (m_NpcObject != null)
            return;
        // birthCount caps the spawns since the last SetNpcReverseData call. A negative birthCount
        // means no cap, since -1 fails the second test.
        if (m_CurNpcCount >= m_NpcReverseData.birthCount && m_NpcReverseData.birthCount > -1)
            return;
        if (!ToolMath.InProb(m_NpcReverseData.birthProb, 100))
            return;
        int tNeId = NPCDispose.GetBirthNEId(m_NpcReverseData.npcBDList);
        if (tNeId <= -1)
            return;
        Npc tNpcData = CsvTable<Npc>.GetRow(tNeId);
        if (tNpcData == null)
            return;
        // The counter rises before creation, so a spawn counts toward birthCount even if CreateNPC
        // returns null.
        ++m_CurNpcCount;
        m_NpcObject = NPCManager.CreateNPC(tNeId, false);
    }
    bool isShowMassComing = false;
    private void _UpdateReverseNpc()
    {
        if (m_NpcObject == null || m_NpcObject.NpcModel == null)
            return;

        // The flag is only acted on while a pending NPC with a model exists. That NPC becomes the
        // first of the group, because _AddReverseNpc returns early while m_NpcObject is set.
        if (isShowMassComing)
        {
            isShowMassComing = false;
            spawnMoreReverseNpc();
            return;
        }
        MoveSection tTmSection = PlayerManager.GetPlayer().moveSection.Copy();
        m_NpcObject.NpcModel.transform.position = tTmSection.LinkTm.parent.position;
        m_NpcObject.SetMoveSection(tTmSection);
        m_NpcObject.SetIsReverse(true);
        // Targets a point 10 units before the section end, on a random lane from NPCDispose.
        float tToLen = tTmSection.GetSectionLenght() - 10f;
        float lane = NPCDispose.RandomTrackPoint();
        m_NpcObject.SetToLen(tToLen, lane);
        m_NpcObject.SetEnable(true);
        // Clearing the slot lets the next _AddReverseNpc call create another NPC.
        m_NpcObject = null;
        NPCManager.NoticeAddReverseNpc();
    }

    public static void SpawnMoreReverseNpc() {
        m_Instance.isShowMassComing = true;
    }


    /// <summary>
    /// Iterations that produce no NPC are skipped, and a missing model stops the loop with that NPC
    /// still pending. The first NPC targets the section length minus 18 on lane index 0. Each later
    /// one is pulled back by i or 5 - i, chosen at random, times a random step between 0 and 8.
    /// Example: a length of 100 gives 82, and at i = 2 with a step of 4 the target is 74 or 70.
    /// Lanes cycle by i modulo the lane count.
    /// </summary>
    void spawnMoreReverseNpc() {
        float diff = 8;
        float sectionLen = 6;
        int[] dirList = { -1, 0, 1 };
        float tempStart;
        float startDis = 0f;
        float startToLen = 0f;
        float dir = 0f;
        for (int i = 0; i < 5; i++) {
            this._AddReverseNpc();
            if (m_NpcObject == null)
                continue;
            if (m_NpcObject.NpcModel == null)
                break;
            MoveSection tTmSection = PlayerManager.GetPlayer().moveSection.Copy();
            m_NpcObject.NpcModel.transform.position = tTmSection.LinkTm.parent.position;
            m_NpcObject.SetMoveSection(tTmSection);
            m_NpcObject.SetIsReverse(true);
            if (i == 0) {
                startToLen = tTmSection.GetSectionLenght() - 18f;
                dir = SceneDispose.LanePointList[i % SceneDispose.LanePointList.Count];
                tempStart = startToLen;
                startDis = dir;
            }
            else {
                int tempInt = i;
                float rand = UnityEngine.Random.Range(0.0f, 1.0f);
                if (rand > 0.5f)
                {
                    tempInt = 5 - i;
                }
                float randDiff = UnityEngine.Random.Range(0.0f, sectionLen + 2);

                tempStart = startToLen - tempInt * randDiff;
                dir = SceneDispose.LanePointList[i % SceneDispose.LanePointList.Count];
            }
            m_NpcObject.SetToLen(tempStart, dir);
            m_NpcObject.SetEnable(true);
            m_NpcObject = null;
            NPCManager.NoticeAddReverseNpc();
            
        }
    }
    #endregion
}
