/*
 * Keeps every live NPC in a dictionary keyed by an id from a running counter, and recycles removed
 * NPCs through per-template pools so CreateNPC can reuse one instead of loading a new model. Every
 * static method works on the single Instance, whose collections exist only after Init has run.
 * Actor NPCs are also kept in a separate list that drives ranking, distance, visibility and
 * pausing. A reverse counter is raised by NoticeAddReverseNpc and lowered on deletion, so
 * GetNormalNpcCount can leave out both groups. DeleteOutViewNpc culls NPCs by their section
 * distance from the player.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// NPCS
/// </summary>
public class NPCManager : ManagerBase {
    public static readonly NPCManager Instance = new NPCManager();

    /// <summary>
    /// Counter behind GetNextNPCId; ids start at 0 and restart at 0 after ClearAllNpc.
    /// </summary>
    private int m_NpcIndex;
    private Dictionary<int, NPCObject> m_NPCObjectDict;
    /// <summary>
    /// Scratch list for DeleteOutViewNpc: ids are collected during the scan and removed afterwards,
    /// because a Dictionary cannot be changed while it is being enumerated.
    /// </summary>
    private List<int> m_DeleteNpcList;
    private List<NPCObject> m_ActorNpcList;
    /// <summary>
    /// Buffer returned by GetActorPointList; each call refills it, so a list reference a caller
    /// holds is overwritten by the next call.
    /// </summary>
    private List<float> m_ActorNpcPointList;
    /// <summary>
    /// NpcLoadModel takes ids from its front, one per call; ClearAllNpc empties it.
    /// </summary>
    private List<int> m_WaitLoadModelList;
    /// <summary>
    /// Pooled NPCs grouped by template id; pooled entries are disabled and are no longer in
    /// m_NPCObjectDict.
    /// </summary>
    private Dictionary<int, List<NPCObject>> m_NpcPoolDict;
    /// <summary>
    /// Live reverse NPCs, raised by NoticeAddReverseNpc and lowered, never below 0, when a reverse
    /// NPC is culled or deleted.
    /// </summary>
    private int m_ReverseCount = 0;

    /// <summary>
    /// Npc id that TryWeedOutNpc deletes when it is 0 or more; -1 means none, and ClearAllNpc sets
    /// it back to -1.
    /// </summary>
    public int lastActorNpc = -1;

    #region  
    public override void Init() {
        base.Init();
        m_DeleteNpcList = new List<int>();
        m_ActorNpcList = new List<NPCObject>();
        m_ActorNpcPointList = new List<float>();
        m_NPCObjectDict = new Dictionary<int, NPCObject>();
        m_WaitLoadModelList = new List<int>();
        m_NpcPoolDict = new Dictionary<int, List<NPCObject>>();
        // Camera.main is null when no camera is tagged MainCamera, so Init needs such a camera to
        // exist first.
        Camera.main.gameObject.AddComponent<NPCRun>();
       
    }
    #endregion

    #region NPC
    /// <summary>
    /// NPC
    /// </summary>
    public static NPCObject CreateNPC(int pTemplateId, bool pIsActor = false) {
        // The id is taken before the template lookup, so a failed lookup still uses up one id.
        int lNpcId = Instance.GetNextNPCId();
        Npc lData = CsvTable<Npc>.GetRow(pTemplateId);
        if (null == lData) {
            Debug.LogError("can not npc of id " + pTemplateId);
            return null;
        }
        //NPC
        NPCObject lNpcObject = GetNpcFromPool(pTemplateId);
        // A pooled object of the same template keeps its loaded model and only gets the new id;
        // only a fresh object loads its model here.
        if (null == lNpcObject) {
            lNpcObject = new NPCObject(lNpcId, pTemplateId, pIsActor);
            lNpcObject.LoadNpcModel();
        } else {
            lNpcObject.ResetNpcId(lNpcId);
        }
        // Dictionary.Add throws on a duplicate key; ids stay unique because the counter only grows
        // until ClearAllNpc resets both the counter and the dictionary.
        Instance.m_NPCObjectDict.Add(lNpcId, lNpcObject);
        if (GKManager.CurGKId() == 4011) {
            lNpcObject.SetNpcColliderSize(3);
        }
        return lNpcObject;
    }

    /// <summary>
    /// NPC
    /// </summary>
    public static NPCObject GetNpcObject(int pNpcId) {
        NPCObject lNpcObj = null;
        Instance.m_NPCObjectDict.TryGetValue(pNpcId, out lNpcObj);
        return lNpcObj;
    }

    /// <summary>
    /// NPC
    /// </summary>
    public static void DeleteOutViewNpc() {
        if (null == PlayerManager.GetPlayer()) {
            return;
        }
        if (null == PlayerManager.GetPlayer().moveSection) {
            return;
        }
        int lPlayerSectionIndex = PlayerManager.GetPlayer().moveSection.SectionIndex;
        float lPlayerLen = PlayerManager.GetPlayer().LenOfCurRoad();
        int lTemptSectionIndex = 0;
        foreach (NPCObject item in Instance.m_NPCObjectDict.Values) {
            if (Instance.m_ActorNpcList.Contains(item)) {
                continue;
            }
            if (item.IsPolice) {
                continue;
            }
            if (false == item.InShow()) {
                continue;
            }
            // A positive difference means the NPC is in an earlier section than the player. With
            // the player in section 5, an NPC in 4 gives 1 and is culled, one in 8 gives -3 and is
            // culled, and one in 6 or 7 gives -1 or -2 and stays.
            lTemptSectionIndex = lPlayerSectionIndex - item.moveSection.SectionIndex;
            float lSelfLen = item.GetPosition();
            // In the same section, a non-reverse NPC is culled only when it is more than 10 units
            // behind the player on the road; player at 30 and NPC at 18 differ by 12, so it is
            // culled.
            if (lTemptSectionIndex == 0 && lPlayerLen - lSelfLen > 10) {
                if (false == item.IsReverse) {
                    Instance.m_DeleteNpcList.Add(item.NpcId);
                }
            } else if (lTemptSectionIndex > 0 || lTemptSectionIndex < -2) {
                Instance.m_DeleteNpcList.Add(item.NpcId);
            }
        }



        NPCObject lNpcObj = null;
        foreach (int item in Instance.m_DeleteNpcList) {
            lNpcObj = Instance.m_NPCObjectDict[item];
            // NPCs that cannot be reused are released; the rest go into their template's pool for
            // CreateNPC.
            if (false == lNpcObj.CanReUse()) {
                lNpcObj.Release();
            } else {
                AddNpcToPool(lNpcObj);
            }
            Instance.m_NPCObjectDict.Remove(item);
            if (true == lNpcObj.IsReverse && Instance.m_ReverseCount > 0) {
                Instance.m_ReverseCount--;
            }
        }
        Instance.m_DeleteNpcList.Clear();
    }
    /// <summary>
    /// NPC
    /// </summary>
    private static void AddNpcToPool(NPCObject pNpcObject) {
        if (null == pNpcObject) {
            return;
        }
        // Stops and hides the NPC before it is stored, then removes it from NPCBirthMgr through
        // RemoveWaitNpc.
        pNpcObject.StopMove();
        pNpcObject.SetEnable(false);
        pNpcObject.KillMove();
        List<NPCObject> lNpcList = null;
        if (!Instance.m_NpcPoolDict.TryGetValue(pNpcObject.TemplateId, out lNpcList)) {
            lNpcList = new List<NPCObject>();
        }

        lNpcList.Add(pNpcObject);
        // The write-back matters only for a newly created list; an existing list is already
        // changed in place.
        Instance.m_NpcPoolDict[pNpcObject.TemplateId] = lNpcList;
        NPCBirthMgr.RemoveWaitNpc(pNpcObject);

    }
    /// <summary>
    /// NPC
    /// </summary>
    private static NPCObject GetNpcFromPool(int pTemplateId) {
        List<NPCObject> lNpcList = null;
        if (!Instance.m_NpcPoolDict.TryGetValue(pTemplateId, out lNpcList)) {
            return null;
        }
        if (lNpcList.Count <= 0) {
            return null;
        }
        // Hands out the oldest pooled entry first; a template with no pool or an empty pool gives
        // null.
        NPCObject lNpcObj = lNpcList[0];
        lNpcList.RemoveAt(0);
        Instance.m_NpcPoolDict[pTemplateId] = lNpcList;
        return lNpcObj;
    }



    /// <summary>
    /// NPC
    /// </summary>
    public static int GetNpcCount() {
        return Instance.m_NPCObjectDict.Count;
    }

    public static int GetNormalNpcCount() {
        // Example: 12 live NPCs, 3 actors and 2 reverse give 7.
        return Instance.m_NPCObjectDict.Count - Instance.m_ActorNpcList.Count - Instance.m_ReverseCount;
    }

    /// <summary>
    /// NPC
    /// </summary>
    public static void ClearAllNpc() {
        // Releases both live and pooled NPCs and resets the id counter, so new ids start again at
        // 0.
        Instance.lastActorNpc = -1;
        Instance.m_ReverseCount = 0;
        Instance.m_ActorNpcList.Clear();
        foreach (NPCObject lNpcObj in Instance.m_NPCObjectDict.Values) {
            lNpcObj.Release();
        }
        Instance.m_NPCObjectDict.Clear();
        Instance.m_NpcIndex = 0;
        foreach (List<NPCObject> lNpcList in Instance.m_NpcPoolDict.Values) {
            foreach (NPCObject lNpcObj in lNpcList) {
                lNpcObj.Release();
            }
        }
        Instance.m_NpcPoolDict.Clear();
        Instance.m_WaitLoadModelList.Clear();
    }

    public static void Puase(bool pIsPuase) {
        // Pausing also stops NPC spawning and reverse updates, besides pausing each live NPC;
        // pooled NPCs are left alone.
        NPCBirthMgr.SetInNpcBirth(!pIsPuase);
        NpcReverse.SetInUpdate(!pIsPuase);
        foreach (NPCObject lNpcObj in Instance.m_NPCObjectDict.Values) {
            lNpcObj.Puase(pIsPuase);
        }
    }

    public static void NoticeAddReverseNpc() {
        Instance.m_ReverseCount++;
    }
    /// <summary>
    /// NPC
    /// </summary>
    public static void DeleteNpc(int pNpcId) {
        // An explicit delete always releases the NPC instead of pooling it, and also takes it out
        // of the actor list; an unknown id is ignored.
        NPCObject lNpcObj = null;
        Instance.m_NPCObjectDict.TryGetValue(pNpcId, out lNpcObj);
        if (null == lNpcObj) {
            return;
        }
        lNpcObj.Release();
        Instance.m_NPCObjectDict.Remove(pNpcId);
        if (Instance.m_ActorNpcList.Contains(lNpcObj)) {
            Instance.m_ActorNpcList.Remove(lNpcObj);
        }
        if (true == lNpcObj.IsReverse && Instance.m_ReverseCount > 0) {
            Instance.m_ReverseCount--;
        }
    }

    /// <summary>
    /// NPC
    /// </summary>
    public static void NpcUpdate(float pDisTime) {
        // The whole per-NPC update is skipped while there is no player.
        if (null == PlayerManager.GetPlayer()) {
            return;
        }
        foreach (NPCObject lNpcObj in Instance.m_NPCObjectDict.Values) {
            lNpcObj.NpcUpdate(pDisTime);
        }
    }

    public static List<float> GetActorPointList() {
        Instance.m_ActorNpcPointList.Clear();
        foreach (NPCObject lNpcObj in Instance.m_ActorNpcList) {
            Instance.m_ActorNpcPointList.Add(lNpcObj.GetPosition());
        }
        return Instance.m_ActorNpcPointList;
    }

    /// <summary>
    /// Returns the current value and then advances it.
    /// </summary>
    int GetNextNPCId() {
        return m_NpcIndex++;
    }
    #endregion

    /// <summary>
    /// NPC
    /// </summary>
    public static void AddToActorNpc(NPCObject pNpcObj) {
        // No duplicate check; adding the same NPC twice counts it twice in GetActorNpcCount and
        // GetNormalNpcCount.
        Instance.m_ActorNpcList.Add(pNpcObj);
    }

    public static void SetRaceActorNpcSpeedScale(float scale) {
        for (int i = 0; i < Instance.m_ActorNpcList.Count; i++) {
            // Speed is scaled from the template's MaxSpeed, not the current speed, so repeated
            // calls do not compound: scale 1.5 on MaxSpeed 40 gives 60 each time.
            int templateId = Instance.m_ActorNpcList[i].TemplateId;
            Npc vData = CsvTable<Npc>.GetRow(templateId);
            int vMaxSpeed = vData.MaxSpeed;
            Instance.m_ActorNpcList[i].SetCurNpcMaxSpeed(vMaxSpeed * scale);
        }
    }
    /// <summary>
    /// NPC
    /// </summary>
    public static void SetNpcColliderSize(float scale) {
        foreach (NPCObject item in Instance.m_NPCObjectDict.Values) {
            item.SetNpcColliderSize(scale);
        }
    }

    /// <summary>
    /// NPC
    /// </summary>
    public static int GetActorNpcCount() {
        return Instance.m_ActorNpcList.Count;
    }

    /// <summary>
    /// NPC
    /// </summary>
    public static NPCObject GetRandomActor() {
        if (Instance.m_ActorNpcList.Count <= 0) {
            return null;
        }
        // The int overload of Random.Range leaves out the upper bound, so the index is always
        // valid.
        int lIndex = Random.Range(0, Instance.m_ActorNpcList.Count);
        return Instance.m_ActorNpcList[lIndex];
    }

    /// <summary>
    /// NPC
    /// </summary>
    public static NPCObject GetFirstNPCActor() {
        if (Instance.m_ActorNpcList.Count <= 0) {
            return null;
        }
        return Instance.m_ActorNpcList[0];
    }

    public static int GetRanking() {
        return NPCDispose.GetRanking(Instance.m_ActorNpcList);
    }

    public static float GetDistance() {
        // Only the first actor is measured; with no actors the result is 0.
        if (Instance.m_ActorNpcList.Count <= 0) {
            return 0;
        }
        return NPCDispose.GetDistance(Instance.m_ActorNpcList[0], PlayerManager.GetPlayer());
    }

    #region NPC
    /// <summary>
    /// NPC
    /// </summary>
    public static void NpcLoadModel() {
        // Loads at most one queued model per call, which spreads the loads over many calls; ids
        // that are no longer live are dropped without loading.
        if (Instance.m_WaitLoadModelList.Count <= 0) {
            return;
        }
        int NpcId = Instance.m_WaitLoadModelList[0];
        Instance.m_WaitLoadModelList.RemoveAt(0);
        NPCObject lNpcObj = null;
        if (Instance.m_NPCObjectDict.TryGetValue(NpcId, out lNpcObj)) {
            lNpcObj.LoadNpcModel();
        }
    }
    #endregion

    #region 

    public static bool HasPolice() {
        foreach (NPCObject lNpcObj in Instance.m_NPCObjectDict.Values) {
            if (lNpcObj.IsPolice) {
                return true;
            }
        }
        return false;
    }
    #endregion

    #region 

    /// <summary>
    /// Returns the non-actor NPC with the largest GetPosition value, or null when there are none;
    /// on a tie the one met first is kept.
    /// </summary>
    public static NPCObject GetFarstNpc() {
        NPCObject lNpcObj = null;
        foreach (NPCObject item in Instance.m_NPCObjectDict.Values) {
            if (item.IsActor) {
                continue;
            }
            if (null == lNpcObj) {
                lNpcObj = item;
                continue;
            }
            if (item.GetPosition() > lNpcObj.GetPosition()) {
                lNpcObj = item;
                continue;
            }
        }
        return lNpcObj;
    }
    #endregion


    public static void TryResetParam(int pNpcId) {
        // Defers ResetParam through TimeManager with the npc id as its argument; the callback
        // looks the id up again, so an NPC deleted in the meantime is skipped.
        TimeManager.AddTimeBack(DoResetParam, 0, 3, 1, pNpcId);
    }

    static void DoResetParam(object[] pArgs) {
        int lNpcId = (int)pArgs[0];
        NPCObject lNpcObj = GetNpcObject(lNpcId);
        if (null == lNpcObj) {
            return;
        }
        lNpcObj.ResetParam();
    }

    /// <summary>
    /// NPC
    /// </summary>
    public static void RefreshActorNpcView() {
        if (null == PlayerManager.GetPlayer() || Instance.m_ActorNpcList.Count <= 0) {
            return;
        }
        if (null == PlayerManager.GetPlayer().moveSection) {
            return;
        }
        bool lIsShow = true;
        int lPlayerSectionIndex = PlayerManager.GetPlayer().moveSection.SectionIndex;
        foreach (NPCObject lNpcObj in Instance.m_ActorNpcList) {
            // Actors with no section keep whatever visibility they already had.
            if (null == lNpcObj.moveSection) {
                continue;
            }
            // Shown only within one section of the player: with the player in 5, actors in 4, 5
            // and 6 are shown and the rest are hidden.
            lIsShow = Mathf.Abs(lPlayerSectionIndex - lNpcObj.moveSection.SectionIndex) <= 1;

            lNpcObj.Show(lIsShow);
        }
    }

    /// <summary>
    /// NPC
    /// </summary>
    public static void ActorNpcPuase(bool pIsPuase) {
        foreach (NPCObject lNpcObj in Instance.m_ActorNpcList) {
            lNpcObj.Puase(pIsPuase);
        }
    }

    /// <summary>
    /// NPC
    /// </summary>
    public static bool TryWeedOutNpc() {
        int lRanking = NPCManager.GetRanking();
        if (lRanking > Instance.m_ActorNpcList.Count) {
            return false;
        }
        // lastActorNpc is not reset here, so a later call passes the same id again, and DeleteNpc
        // ignores it once it is gone.
        if (Instance.lastActorNpc >= 0) {
            NPCManager.DeleteNpc(Instance.lastActorNpc);
        }
        return true;
    }

    /// <summary>
    /// NPC
    /// </summary>
    public static NPCObject FarNpcObject() {
        NPCObject lNpcObj = null;
        // Reverse, hidden and actor NPCs are skipped; SectionDispose.FarNpc picks one of each
        // pair, folding over all remaining candidates.
        foreach (NPCObject item in Instance.m_NPCObjectDict.Values) {
            if (item.IsReverse) {
                continue;
            }
            if (!item.InShow()) {
                continue;
            }
            if (item.IsActor) {
                continue;
            }
            if (null == lNpcObj) {
                lNpcObj = item;
                continue;
            }
            lNpcObj = SectionDispose.FarNpc(lNpcObj, item);
        }
        return lNpcObj;
    }

    /// <summary>
    /// 重置npc的赛道信息
    /// </summary>
    public static void ResetMove() {
        foreach (NPCObject item in Instance.m_NPCObjectDict.Values) {
            item.ResetMove();
        }
    }

    public static void HideOverTake(GameObject pGameObj) {
        if (null == pGameObj) {
            return;
        }
        pGameObj.SetActive(false);
        // Hides the object now and re-enables it through a TimeManager callback; that callback's
        // null check also catches an object Unity has since destroyed.
        TimeManager.AddTimeBack(ShowOverTake, 0, 2, 1, pGameObj);
    }

    static void ShowOverTake(object[] pArgs) {
        GameObject lGameObj = (GameObject)pArgs[0];
        if (null == lGameObj) {
            return;
        }
        lGameObj.SetActive(true);
    }

    public static void LessStraightCount(int pMaxIndex) {
        if (Instance.m_NPCObjectDict.Count <= 0) {
            return;
        }
        // Copies the values into an array first, so the loop runs over a snapshot that changes to
        // the dictionary during the calls cannot affect.
        NPCObject[] lNpcObjArr = new NPCObject[Instance.m_NPCObjectDict.Count];
        Instance.m_NPCObjectDict.Values.CopyTo(lNpcObjArr, 0);
        for (int i = 0; i < lNpcObjArr.Length; i++) {
            lNpcObjArr[i].LessStraightCount(pMaxIndex);
        }
    }

}
