/*
 * Manages prop spawning along the road as a lazily created singleton. Initialize builds a normal
 * root and a special root, each carrying NormalBirth, FixBirth and PileBirth spawners, with
 * SpecialBirth only on the special root, and subscribes to road events. Each loaded section gets a
 * new prop group from PropGroupMgr and is passed to the spawners of the mode given by
 * SectionMgr.inSpecial, whose distance counter it also advances; deleted sections recycle the
 * oldest group. CurrentLen and Root give the spawners and PropGroupMgr the active mode's distance
 * and parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class PropBirthMgr : MonoBehaviour
{
    /// <summary>
    /// 当前跑过的路程
    /// </summary>
    private float m_fCurrentLen = 0f;

    private float m_SpCurrentLen = 0f;

    /// <summary>
    /// 普通模式刷新模块
    /// </summary>
    private NormalBirth[] m_cNormalBirth;

    /// <summary>
    /// 固定组刷新模块
    /// </summary>
    private FixBirth[] m_cFixBirth;

    /// <summary>
    /// 堆刷新模块
    /// </summary>
    private PileBirth[] m_cPileBirth;

    private SpecialBirth m_cSpecialBirth;

    private GameObject m_NormalRoot;

    private GameObject m_SpecialRoot;

    private static GameObject m_gPropBirthMgr;

    /// <summary>
    /// 道具刷新管理类单例
    /// </summary>
    private static PropBirthMgr m_sInstance;

    /// <summary>
    /// The manager is created on first access, on a new object that is kept across scene loads;
    /// Unity's null check also treats a destroyed instance as null, so access after destruction
    /// builds a fresh manager.
    /// </summary>
    public static PropBirthMgr Instance
    {
        get
        {
            if (m_sInstance == null)
            {
                m_gPropBirthMgr = new GameObject("PropBirthMgr");
                DontDestroyOnLoad(m_gPropBirthMgr);
                m_sInstance = m_gPropBirthMgr.AddComponent(typeof(PropBirthMgr)) as PropBirthMgr;
            }
            return m_sInstance;
        }
    }

    /// <summary>
    /// 重置点
    /// </summary>
    public void ResetPoint()
    {
        m_NormalRoot.transform.position = SectionMgr.GetResetPoint(m_NormalRoot.transform.position);
    }

    public void Show()
    {
        if (m_NormalRoot != null)
            m_NormalRoot.SetActive(true);
    }

    public void Hide()
    {
        if(m_NormalRoot!=null)
        m_NormalRoot.SetActive(false);
    }

    /// <summary>
    /// 获取当前的长度
    /// </summary>
    public float CurrentLen
    {
        // This is the sum of PathLenght over every section passed to Birth, kept separately for
        // the normal and the special track; spawners read it after Birth has already added the
        // current section.
        get
        {
            if (!SectionMgr.inSpecial)
                return m_fCurrentLen;
            else
                return m_SpCurrentLen;
        }
    }

    /// <summary>
    /// 获取当前道具 父物体
    /// </summary>
    public GameObject Root
    {
        get
        {
            if (SectionMgr.inSpecial)
                return m_SpecialRoot;
            else
                return m_NormalRoot;
        }
    }

    /// <summary>
    /// 初始化方法
    /// </summary>
    public void Initialize()
    {
        // This must run on the object made by Instance, because SetRoot parents both roots under
        // m_gPropBirthMgr, which only the Instance getter sets. Index 0 of each spawner array
        // lives on the normal root and index 1 on the special root; the special root starts
        // inactive.
        RegisterEvent();
        SetRoot();
        m_cNormalBirth = new NormalBirth[2];
        m_cFixBirth = new FixBirth[2];
        m_cPileBirth = new PileBirth[2];

        //正常模式下添加
        m_cNormalBirth[0] = m_NormalRoot.AddComponent<NormalBirth>();
        m_cFixBirth[0] = m_NormalRoot.AddComponent<FixBirth>();
        m_cPileBirth[0] = m_NormalRoot.AddComponent<PileBirth>();

        // 特殊赛道 下添加
        m_cNormalBirth[1] = m_SpecialRoot.AddComponent<NormalBirth>();
        m_cFixBirth[1] = m_SpecialRoot.AddComponent<FixBirth>();
        m_cPileBirth[1] = m_SpecialRoot.AddComponent<PileBirth>();
        m_cSpecialBirth = m_SpecialRoot.AddComponent<SpecialBirth>();

        m_SpecialRoot.SetActive(false);

        m_SpCurrentLen = 0f;

        // This builds the group dictionaries and the recycle group under this manager's object.
        PropGroupMgr.Instance.Initialize();

        m_RoadList = new List<SceneSection>();
    }

    /// <summary>
    /// 设置 基础物体
    /// </summary>
    private void SetRoot()
    {
        m_NormalRoot = new GameObject("NormalRoot");
        m_SpecialRoot = new GameObject("SpecialRoot");

        m_NormalRoot.transform.parent = (m_gPropBirthMgr).transform;
        m_SpecialRoot.transform.parent = (m_gPropBirthMgr).transform;
    }

    /// <summary>
    /// 注册 事件
    /// </summary>
    private void RegisterEvent()
    {
        // LoadRoad drives spawning, DeleteRoad recycles the oldest normal-track group, and Special
        // switches between the two roots.
        EventManager.RegisterEvent(EventKey.LoadRoad, Birth);
        EventManager.RegisterEvent(EventKey.DeleteRoad, Clear);
        EventManager.RegisterEvent(EventKey.Special, SpecialHandle);
    }

    private void SpecialHandle(object[] args)
    {
        // The event payload carries the enter/leave flag at index 1; true switches to the special
        // root and false switches back to the normal one.
        bool Special = (bool)args[1];

        if (Special)
        {
            OnSpecialEnter();
        }
        else
        {
            OnSpecialLeave();
        }

    }



    private void OnSpecialEnter()
    {
        // 特效赛道 道具分支激活
        m_SpecialRoot.SetActive(true);
        if (m_NormalRoot)
            m_NormalRoot.SetActive(false);
    }

    private void OnSpecialLeave()
    {
        // Leaving stops the special spawners, resets the special distance so the next stay starts
        // from zero, recycles the pooled props under the special root, then reactivates the normal
        // root and restarts its three spawners.
        StopSpecialBirth();
        m_SpCurrentLen = 0f;
        Transform[] childs = m_SpecialRoot.GetComponentsInChildren<Transform>();
        foreach (Transform trans in childs)
        {
            // GetComponentsInChildren includes the root's own Transform, which is skipped by name.
            if (trans.name.Equals("SpecialRoot"))
                continue;
            NormalPropBehaviour datat = trans.GetComponent<NormalPropBehaviour>();
            if (datat)
            {
                datat.Recycle();
            }
            CoinBehavior coin = trans.GetComponent<CoinBehavior>();
            if (coin)
            {
                coin.Recycle();
            }
            RandomBoxBehaviour rb = trans.GetComponent<RandomBoxBehaviour>();
            if (rb)
            {
                rb.Recycle();
            }
        }
        // 特效赛道 道具分支失活 普通分支激活
        m_SpecialRoot.SetActive(false);
        if (m_NormalRoot)
            m_NormalRoot.SetActive(true);
        if (m_cNormalBirth[0])
            m_cNormalBirth[0].DoBirth();
        if (m_cFixBirth[0])
            m_cFixBirth[0].DoBirth();
        if (m_cPileBirth[0])
            m_cPileBirth[0].DoBirth();
    }

    private List<SceneSection> m_RoadList;

    private bool m_bAutoReleaseStarted = false;

    public void Birth(object[] Args)
    {
        // The first LoadRoad call starts a single AutoRelease loop, releasing the pools every 20
        // seconds.
        if (!m_bAutoReleaseStarted)
        {
            m_bAutoReleaseStarted = true;
            StartCoroutine("AutoRelease");
        }
        // The section is read from index 0; a null section returns only after the release loop has
        // already been started.
        SceneSection sceneSection = (SceneSection)Args[0];

        if (sceneSection == null)
        {
            return;
        }

        // 先创建 道具组
        PropGroupMgr.Instance.CreateGroup();
        // The group is created before the spawners run, so GetCurrentGroup returns it as their
        // parent. The distance is raised before their Birth calls, so CurrentLen minus this
        // section's length gives the point where the section starts. In special mode SpecialBirth
        // runs as well.
        if (!SectionMgr.inSpecial)
        {
            // 记录当前跑过的路程
            m_fCurrentLen += sceneSection.PathLenght();
            // 普通模式道具刷新
            m_cNormalBirth[0].Birth(sceneSection);
            m_cFixBirth[0].Birth(sceneSection);
            m_cPileBirth[0].Birth(sceneSection);
        }
        else
        {
            // 记录当前跑过的路程
            m_SpCurrentLen += sceneSection.PathLenght();

            // 特殊时道具刷新
            m_cNormalBirth[1].Birth(sceneSection);
            m_cFixBirth[1].Birth(sceneSection);
            m_cPileBirth[1].Birth(sceneSection);
            m_cSpecialBirth.Birth(sceneSection);
        }
    }

    /// <summary>
    /// 根据加载路段 刷新道具
    /// </summary>
    /// <param name="pArgs"></param>
    private void DoCreateProp(object[] pArgs = null)
    {
        // Each call processes one queued section the same way Birth does, but without
        // SpecialBirth, and reschedules itself through TimeManager while sections remain, so a
        // backlog is spread over several callbacks.
        if (m_RoadList.Count <= 0)
        {
            return;
        }

        SceneSection sceneSection = m_RoadList[0];
        m_RoadList.RemoveAt(0);
        // 先创建 道具组
        PropGroupMgr.Instance.CreateGroup();
        if (!SectionMgr.inSpecial)
        {
            // 记录当前跑过的路程
            m_fCurrentLen += sceneSection.PathLenght();
            // 普通模式道具刷新
            m_cNormalBirth[0].Birth(sceneSection);
            m_cFixBirth[0].Birth(sceneSection);
            m_cPileBirth[0].Birth(sceneSection);
        }
        else
        {
            // 记录当前跑过的路程
            m_SpCurrentLen += sceneSection.PathLenght();

            // 特殊时道具刷新
            m_cNormalBirth[1].Birth(sceneSection);
            m_cFixBirth[1].Birth(sceneSection); 
            m_cPileBirth[1].Birth(sceneSection);
        }

        if (m_RoadList.Count > 0)
        {
            TimeManager.AddTimeBack(DoCreateProp, 0, 10, 1);   
        }
    }

    /// <summary>
    /// 设置自定义出生点
    /// </summary>
    public void SetCustomBirth(int propId, int dis)
    {
        // Custom fixed spawns always go to the normal-track FixBirth.
        m_cFixBirth[0].AddPropBirthData(propId, dis);
    }

    public void SetCustomBirth(PropFixData fixData)
    {
        m_cFixBirth[0].AddPropBirthData(fixData);
    }

    public void StopBrith()
    {
        m_cNormalBirth[0].StopBirth();
        m_cPileBirth[0].StopBirth();
        m_cFixBirth[0].StopBirth();
    }

    public void StopSpecialBirth()
    {
        m_cNormalBirth[1].StopBirth();
        m_cPileBirth[1].StopBirth();
        m_cFixBirth[1].StopBirth();
        m_cSpecialBirth.StopBirth();
    }

    /// <summary>
    /// 清除 已跑的路经的 道具
    /// </summary>
    /// <param name="Args"></param>
    public void Clear(object[] Args)
    {
        // Only the oldest normal-track group is recycled; PropGroupMgr.Recycle does nothing in
        // special mode.
        PropGroupMgr.Instance.Recycle();
    }

    /// <summary>
    /// 清除道具
    /// </summary>
    public void ClearAll()
    {
        // 销毁非组对象
        m_NormalRoot.SetActive(true);
        // Both roots are activated first because GetComponentsInChildren skips inactive objects.
        // Every descendant except the root itself is then destroyed, and both roots are left
        // active.
        m_SpecialRoot.SetActive(true);

        Transform[] tArray = m_NormalRoot.GetComponentsInChildren<Transform>();
        foreach (Transform trans in tArray)
        {
            if (trans.name.Equals("NormalRoot"))
            {
                continue;
            }
            Destroy(trans.gameObject);
        }
        Transform[] tArray1 = m_SpecialRoot.GetComponentsInChildren<Transform>();
        foreach (Transform trans in tArray1)
        {
            if (trans.name.Equals("SpecialRoot"))
            {
                continue;
            }
            Destroy(trans.gameObject);
        }

        // 重置变量
        m_fCurrentLen = 0;
        m_SpCurrentLen = 0;
        // The recycle group is destroyed, and Initialize then rebuilds empty dictionaries, group
        // counters starting at 1 and a new recycle group. After that all spawners are stopped and
        // the queued sections are dropped.
        PropGroupMgr.Instance.Clear();
        PropGroupMgr.Instance.Initialize();
        StopBrith();
        StopSpecialBirth();
        m_RoadList = new List<SceneSection>();
    }

    IEnumerator AutoRelease()
    {
        for (;;)
        {
            // Every 20 seconds this asks the object pool to release three pool ids, until the
            // coroutine is stopped or the object is destroyed.
            yield return new WaitForSeconds(20f);
            ObjectPoolManger.GetInstance().AutoRelease(100101);
            ObjectPoolManger.GetInstance().AutoRelease(100102);
            ObjectPoolManger.GetInstance().AutoRelease(100103);
        }
    }
}
