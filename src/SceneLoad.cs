/*
 * Manages the road sections laid ahead of the player as a single shared instance, with static
 * methods that forward to it. _CreateRoad fetches section data, wraps each in a SceneSection and
 * queues it. _CheckLoadScene is polled to load the queued sections one at a time, chaining each
 * onto the previous one's link transform and giving it a running road length. Older sections are
 * released so that at most three stay alive. The LoadRoad and DeleteRoad events fire for sections
 * flagged to notify. Pooled road objects are kept inactive by name and reused. HideNormalScene and
 * ShowNormalScene store and restore the normal road around special mode. Init must run before any
 * other call, because it creates every list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 場景轉換 預讀管理員
/// </summary>
public class SceneLoad : ManagerBase
{
    public static readonly SceneLoad Instance = new SceneLoad();

    /// <summary>
    /// Live sections in creation order; index 0 is the oldest and is the first one removed.
    /// </summary>
    private List<SceneSection> m_SceneList;
    /// <summary>
    /// Sections still to load, served in order by _CheckLoadScene.
    /// </summary>
    private List<SceneSection> m_WaitList;
    private int m_UseIndex;
    private SectionData m_CurSectionData;
    /// <summary>
    /// Link transform at the end of the last loaded section; the next section is loaded from here,
    /// and a null link starts a fresh road.
    /// </summary>
    private Transform m_CurLink;
    private int m_SpecialUseIndex;
    private List<SceneSection> m_SaveSecenList;
    private List<SceneSection> m_SaveWaitList;
    private Transform m_SaveLink;
    /// <summary>
    /// Inactive pooled road objects keyed by GameObject name, several per name allowed.
    /// </summary>
    private Dictionary<string, List<GameObject>> m_SceneObjDict;
    /// <summary>
    /// 第一次讀取完成後 讓下面一趟再次告訴 Notice 現在完成了
    /// </summary>
    private bool m_NoticeFirstLoad;
    /// <summary>
    /// Road length accumulated over loaded normal sections, used as each new section's starting
    /// length.
    /// </summary>
    private float m_AllRoadLen;
    /// <summary>
    /// Scratch list for ClearNotUseScene, so dictionary keys can be removed after enumeration
    /// finishes.
    /// </summary>
    private List<string> m_ClearSceneList;
    private bool m_NeedReNotice;

    /// <summary>
    /// 建造道路實體
    /// </summary>
    public static void CreateNextRoad(int pRoadCount, bool pNotice = true)
    {
        SceneLoad.Instance._CreateRoad(pRoadCount, pNotice);
    }

    /// <summary>
    /// 進入遊戲場景
    /// </summary>
    public static void EnterSceneLoad()
    {
        SceneLoad.Instance._EnterSceneLoad();
    }

    /// <summary>
    /// 離開遊戲場景
    /// </summary>
    public static void LevelSceneLoad()
    {
        SceneLoad.Instance._LevelSceneLoad();
    }

    /// <summary>
    /// 在中途加入新的鋪路通知
    /// </summary>
    public static void ReNotice()
    {
        SceneLoad.Instance._ReNotice();
    }

    /// <summary>
    /// 離開故事模式 讓下一趟的道路再請求道具
    /// </summary>
    public static void NoticeAfterStory()
    {
        SceneLoad.Instance._NoticeAfterStory();
    }

    /// <summary>
    /// 從資源池裡面找指定物件是否存在
    /// </summary>
    ///
    public static GameObject GetSceneFromPool( string pRoadName)
    {
        return SceneLoad.Instance._GetSceneFromPool(pRoadName);
    }

    /// <summary>
    /// 資料回歸資源池
    /// </summary>
    /// <param name="pRoadObject"></param>
    public static void AddToScenePool(GameObject pRoadObject)
    {
        SceneLoad.Instance._AddToScenePool(pRoadObject);
    }

    /// <summary>
    /// 場景轉換清空資源池
    /// </summary>
    public static void ClearScenePool()
    {
        SceneLoad.Instance._ClearScenePool();
    }

    /// <summary>
    /// 找看看現在道路，是否已經讀取資料完成
    /// </summary>
    public static void CheckLoadScene()
    {
        SceneLoad.Instance._CheckLoadScene();
    }

    /// <summary>
    /// 目前讀取到第幾段道路區塊
    /// </summary>
    public static int GetCurUseIndex()
    {
        return SceneLoad.Instance.m_UseIndex;
    }

    public static void ResetPath()
    {
        SceneLoad.Instance._ResetPath();
    }

    /// <summary>
    /// 進入下一趟前面的點 讓前面提示道路可以再觸發一次
    /// </summary>
    public static void PrepareReNotice()
    {
        SceneLoad.Instance.m_NeedReNotice = true;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        m_SceneList = new List<SceneSection>();
        m_WaitList = new List<SceneSection>();
        m_SceneObjDict = new Dictionary<string, List<GameObject>>();
        m_SaveSecenList = new List<SceneSection>();
        m_SaveWaitList = new List<SceneSection>();
        m_ClearSceneList = new List<string>();
    }

    /// <summary>
    /// 進入遊戲場景
    /// </summary>
    private void _EnterSceneLoad()
    {
        // Resets the index, the length total and the first-load flag, so OnFinishFirstLoad fires
        // again after the next first load.
        m_UseIndex = 0;
        m_AllRoadLen = 0;
        m_NoticeFirstLoad = false;
    }

    /// <summary>
    /// 離開遊戲場景
    /// </summary>
    private void _LevelSceneLoad()
    {
        foreach (var section in m_SceneList)
        {
            section.Release();
        }

        foreach (var section in m_SaveSecenList)
        {
            section.Release();
        }

        m_SceneList.Clear();
        m_SaveSecenList.Clear();
        m_CurLink = null;
        m_WaitList.Clear();
        m_SaveWaitList.Clear();
        m_UseIndex = 0;
        m_AllRoadLen = 0;
        m_NeedReNotice = false;
    }

    #region Normal

    /// <summary>
    /// 建造道路實體
    /// </summary>
    private void _CreateRoad(int pRoadCount, bool pNotice)
    {
        // The indices are passed by ref, so each fetch can advance the normal or special counter.
        // The index stored on a section is read after that fetch.
        int LogSectionIndex = 0;
        for (int i = 0; i < pRoadCount; i++)
        {
            SectionData nSectData; //加入下一段要建構的區塊資料
            if (!SectionMgr.inSpecial)
            {
                nSectData = SectionMgr.GetNextSectionData(ref m_UseIndex, true, StoryManager.InStory);
                LogSectionIndex = VOFrame.GetSectinIndex(this.m_UseIndex);
            }
            else
            {
                nSectData = SectionMgr.GetNextSpecialSection(ref m_SpecialUseIndex, true, StoryManager.InStory);
                LogSectionIndex = VOFrame.GetSectinIndex(this.m_SpecialUseIndex);
            }
            SceneSection section = new SceneSection();
            section.Init(nSectData);
            // A section notifies only if the caller asks and SectionMgr allows props.
            section.notice = pNotice && SectionMgr.canCreateProp;
            section.useSection = nSectData.useSection;
            section.sectionIndex = LogSectionIndex;
            m_SceneList.Add(section);
            m_WaitList.Add(section);
        }

        // Keeps at most three live sections. Example: 3 existing plus 2 new makes 5; two oldest
        // are removed, leaving 3. DoRemoveRoad reads index 1 before RemoveAt(0) drops index 0, so
        // these two steps must stay in this order.
        while (m_SceneList.Count >= 4)
        {
            DoRemoveRoad();
            m_SceneList.RemoveAt(0);
        }
        // With only one section, loading starts right away instead of waiting for the next poll.
        if (m_SceneList.Count == 1)
            _CheckLoadScene();

        TryResetPath();
    }

    private void TryResetPath()
    {
        // Reset happens only on the normal road and only when the player reports it needs one. The
        // reset point is marked first so the player, sections, NPCs and props all remap against
        // the same point.
        if (SectionMgr.inSpecial)
            return;

        var player = PlayerManager.GetPlayer();
        if (player == null || !player.NeedResetMove())
            return;

        //处理marker
        SectionMgr.MarkResetPoint();

        //更新player
        PlayerManager.GetPlayer().ResetMove();
        ResetPath();  //刷新了暂存的path
        NPCManager.ResetMove();  //npc player 之类的暂存的path
        PropBirthMgr.Instance.ResetPoint(); //道具之类暂存的path
    }

    private void DoRemoveRoad()
    {
        SceneSection section = m_SceneList[0];
        // Runs on m_SceneList[0] before the caller removes it. The section leaves the wait queue,
        // is released and fires DeleteRoad if it was set to notify.
        if (section.notice)
        {
            EventManager.TriggerEvent(EventKey.DeleteRoad, false);
        }
        if (m_WaitList.Contains(section))
        {
            m_WaitList.Remove(section);
        }
        if (m_SaveWaitList.Contains(section))
        {
            m_SaveSecenList.Remove(section);
        }
        if (section != null)
            section.Release();
        // The environment follows the next section, which becomes first once the old one is gone.
        if (m_SceneList.Count > 1)
        {
            if (!SectionMgr.inSpecial)
            {
                UseSection useSection = m_SceneList[1].useSection;
                SceneManager.SetEnvironment(useSection.en_event);
            }
        }
    }

    /// <summary>
    /// 在中途加入新的鋪路通知
    /// </summary>
    private void _ReNotice()
    {
        // Sections still loading get the notice flag, so _CheckLoadScene fires LoadRoad when each
        // one finishes. Sections already loaded fire LoadRoad now. Nothing is done in story mode.
        if (StoryManager.InStory)
            return;
        foreach (var pair in m_SceneList)
        {
            if (!pair.hasLoad)
            {
                pair.notice = true;
            }
            else
            {
                EventManager.TriggerEvent(EventKey.LoadRoad, false, pair);
            }
        }
    }

    /// <summary>
    /// 離開故事模式 讓下一趟的道路再請求道具
    /// </summary>
    private void _NoticeAfterStory()
    {
        // Same as _ReNotice, except the oldest section at index 0 is skipped. This runs only after
        // PrepareReNotice, and that flag is not cleared here.
        if (!m_NeedReNotice || m_SceneList.Count <= 1) //不需要ReNotice或數量太少
            return;

        for (int i = 1; i < m_SceneList.Count; i++)
        {
            if (!m_SceneList[i].hasLoad)
            {
                m_SceneList[i].notice = true;
            }
            else
            {
                EventManager.TriggerEvent(EventKey.LoadRoad, false, m_SceneList[i]);
            }
        }
    }

    /// <summary>
    /// 讀取下一塊
    /// </summary>
    private void _CheckLoadScene()
    {
        // Polled step; works only on the head of the queue. The first call starts DoLoad from
        // m_CurLink. Later calls check for completion, so sections finish strictly in order.
        if (m_WaitList == null || m_WaitList.Count <= 0)
            return;

        SceneSection section = m_WaitList[0];
        if (!section.inLoading)
        {
            section.DoLoad(m_CurLink);
        }
        else if (section.CheckLoadScene())
        {
            // The finished section's link becomes the start of the next one, which chains the road
            // end to end.
            m_CurLink = section.linkTransform;
            m_WaitList.RemoveAt(0);
            if (section.notice && SectionMgr.canCreateProp) {
                EventManager.TriggerEvent(EventKey.LoadRoad, false, section);
            }

            // Normal sections start at the running total, and the total is then advanced through
            // VOFrame.GetRoadLen. Special sections always start at 0.
            if (!SectionMgr.inSpecial)
            {
                section.ResetSceneRoadLen(m_AllRoadLen);
                m_AllRoadLen = VOFrame.GetRoadLen(m_AllRoadLen, section.PathLenght());
            }
            else
            {
                section.ResetSceneRoadLen(0);
            }

            // OnFinishFirstLoad fires once per _EnterSceneLoad, on the first section to finish.
            if (!m_NoticeFirstLoad)
            {
                m_NoticeFirstLoad = true;
                SceneManager.GetCurSceneObj().OnFinishFirstLoad();
            }
        }
    }

    /// <summary>
    /// 加入隱藏的 Pool
    /// </summary>
    /// <param name="pRoadObject"></param>
    private void _AddToScenePool(GameObject pRoadObject)
    {
        if (pRoadObject == null)
            return;
        List<GameObject> nPair;
        this.m_SceneObjDict.TryGetValue(pRoadObject.name, out nPair);
        if (nPair == null)
        {
            nPair = new List<GameObject>();
        }
        // Deactivated before storing; objects with the same name are appended to one list.
        pRoadObject.SetActive(false);
        nPair.Add(pRoadObject);
        m_SceneObjDict[pRoadObject.name] = nPair;
    }

    /// <summary>
    /// 消除非正在使用的場景物件
    /// </summary>
    private void ClearNotUseScene( string pUseingScene)
    {
        // The scene prefix is the part of the name before the first underscore, so "A_3" keeps
        // every key starting with "A". All other pooled objects are destroyed, and unused assets
        // are then unloaded.
        string nOldSceneName = pUseingScene.Substring(0, pUseingScene.IndexOf("_"));
        // Keys are gathered first, because removing from the dictionary while enumerating its keys
        // would throw.
        foreach (var nKeyPair in this.m_SceneObjDict.Keys)
        {
            if (!nKeyPair.StartsWith(nOldSceneName))
            {
                this.m_ClearSceneList.Add(nKeyPair);
            }
        }
        if (this.m_ClearSceneList.Count <= 0)
            return;
        List<GameObject> nGamePair = null;
        for ( int i = 0; i < this.m_ClearSceneList.Count; i++)
        {
            if ( this.m_SceneObjDict.TryGetValue(this.m_ClearSceneList[i], out nGamePair))
            {
                m_SceneObjDict.Remove(this.m_ClearSceneList[i]);
                for (int j = 0; j < nGamePair.Count; j++)
                {
                    GameObject.DestroyObject(nGamePair[j]);
                }
            }
        }
        this.m_ClearSceneList.Clear();


        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// 從資源池找指定物件 
    /// </summary>
    /// <param name="pRoadName"></param>
    /// <returns></returns>
    private GameObject _GetSceneFromPool(string pRoadName)
    {
        List<GameObject> nInfo;
        // An unknown name returns null and purges nothing. On a hit, VOFrame chooses the object
        // from the list, and the pool is then trimmed to the requested object's scene.
        if (!m_SceneObjDict.TryGetValue(pRoadName, out nInfo))
            return null;
        GameObject nResult = VOFrame.GetSceneObject(nInfo);
        m_SceneObjDict[pRoadName] = nInfo;
        //去除那些不是正在使用中的 Recycle
        this.ClearNotUseScene(pRoadName);
        return nResult;
    }

    private void _ClearScenePool()
    {
        // Destroys every pooled object and empties the dictionary, for use between scenes.
        if (this.m_SceneObjDict == null)
            return;
        foreach (var nvalue in m_SceneObjDict.Values)
        {
            foreach (var item in nvalue)
            {
                GameObject.DestroyObject(item);
            }
        }
        this.m_SceneObjDict.Clear();
    }
    #endregion

    #region Special Mode
    /// <summary>
    /// 進入特殊關卡模式
    /// </summary>
    private void _EnterSpecial()
    {
        m_SpecialUseIndex = 0;
    }

    /// <summary>
    /// 離開特殊關卡模式
    /// </summary>
    private void _LevelSpecial()
    {

    }
    #endregion

    private void _ResetPath()
    {
        foreach (SceneSection section in m_SceneList)
        {
            section.ResetPath();
        }
    }

    public void ClearOldRoad()
    {
        // The wait list is cleared first, so DoRemoveRoad's queue removal finds nothing. Every
        // section is then released oldest first, firing DeleteRoad for those that notify. A null
        // m_CurLink makes the next section start a fresh road.
        m_WaitList.Clear();
        while (m_SceneList.Count > 0)
        {
            DoRemoveRoad();
            m_SceneList.RemoveAt(0);
        }

        m_CurLink = null;
        m_SceneList.Clear();
        m_SpecialUseIndex = 0;
    }

    public void ResetIndex(int pIndex)
    {
        m_UseIndex = pIndex;
    }

    /// <summary>
    /// 進入特殊關卡模式的道路要先暫時移除掉
    /// </summary>
    public void HideNormalScene()
    {
        // Hidden sections and queued sections are stored, and the live lists are emptied for
        // special mode. The special index restarts at 0, and the current link is kept for
        // ShowNormalScene.
        foreach (SceneSection section in m_SceneList)
        {
            section.Hide();
            m_SaveSecenList.Add(section);
        }
        foreach (SceneSection section in m_WaitList)
        {
            m_SaveWaitList.Add(section);
        }
        m_SpecialUseIndex = 0;
        m_SaveLink = m_CurLink;
        m_CurLink = null;
        m_SceneList.Clear();
        m_WaitList.Clear();
    }

    /// <summary>
    /// 離開特殊關卡模式的道路要補回之前的道路狀態
    /// </summary>
    public void ShowNormalScene()
    {
        // Appends the stored sections after whatever the live lists hold at this point. It then
        // restores the link and empties the saved lists, so each hide is undone only once.
        foreach (var section in m_SaveSecenList)
        {
            section.Show();
            m_SceneList.Add(section);
        }
        foreach (var section in m_SaveWaitList)
        {
            m_WaitList.Add(section);
        }
        m_CurLink = m_SaveLink;
        m_SaveLink = null;
        m_SaveSecenList.Clear();
        m_SaveWaitList.Clear();
    }

    /// <summary>
    /// 讓道路減少出現直線的次數
    /// 因為下一趟開始就不是直線了，但是剛好撞上階段轉換線，所以晚一些時機再影響正常道路
    /// </summary>
    public void LessStraightCount()
    {
        // The current build index is the limit for each mover's forced straight count. The player
        // and the NPCs keep their own MoveSection index, and each computes its count against this
        // limit.
        int nCurSectionIndex = SectionMgr.inSpecial ? m_SpecialUseIndex : m_UseIndex;
        PlayerManager.GetPlayer().LessStraightCount(nCurSectionIndex);
        NPCManager.LessStraightCount(nCurSectionIndex);
    }
}
