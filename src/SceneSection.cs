/*
 * Manages one road section's life: Init stores its data, and DoLoad builds a hidden waypoint path
 * under the previous section's link point. DoLoad then either reuses a pooled road object or
 * starts an asynchronous resource load, and CheckLoadScene is polled until that load finishes and
 * the road is instantiated, adjusted and placed. A paused tween on a separate mover transform is
 * scrubbed by GetPointOf to turn a distance along the section into a pose. Release returns the
 * road to the pool and destroys the path objects, and its flag stops a pending load from being
 * instantiated afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;

/// <summary>
/// 路段片.
/// 1. 一条路由很多路段片(SceneSection)组成.
/// 2. 一个路段片包含一张地图.
/// 3. 路的配置记录在csv文件中.
/// </summary>
public class SceneSection
{
    /// <summary>
    /// Shared by every section and created lazily by GetSceneRoot, so all road objects end up under
    /// one parent.
    /// </summary>
    private static GameObject m_SceneRoot;
    private GameObject m_RoadObject;
    /// <summary>
    /// The paused tween drives this mover along the section's points; GetPointOf returns this same
    /// transform on every call, so callers see it change on the next query.
    /// </summary>
    private Transform m_MoveTransform;
    private float m_PathLenght = 0f;        //路段长度
    private Tweener m_Tweener;
    private GameObject m_PointObj;          //存放点的GameObject
    private Vector3[] m_Points;             //运动路线上的点
    public bool hasLoad = false;            //是否加入场景
    private ResourceRequest m_ResourceRequest;
    private SectionData m_SectionData;
    private Transform m_LinkPoint;          //连接点
    public Transform linkTransform;         //连接下段的点
    public bool inLoading = false;          //是否在加载
    public UseSection useSection;           //使用地图信息
    public int sectionIndex;                //地图索引
    /// <summary>
    /// Set by Release and cleared by Init; CheckLoadScene checks it so an async load that completes
    /// after release is not instantiated.
    /// </summary>
    private bool m_HasRelease;              // 已经释放了

    public bool notice = false;             // NPC是否需要预先通知    

    /// <summary>
    /// 获得场景的根对象
    /// </summary>
    /// <returns></returns>
    public static GameObject GetSceneRoot()
    {
        if (m_SceneRoot == null)
        {
            m_SceneRoot = new GameObject("SceneRoot");
            m_SceneRoot.transform.position = Vector3.zero;
            m_SceneRoot.transform.localEulerAngles = Vector3.zero;
        }
        return m_SceneRoot;
    }

    public void Init(SectionData pSectionData)
    {
        m_HasRelease = false;
        m_SectionData = pSectionData;
    }

    /// <summary>
    /// 加载地图
    /// </summary>
    public void DoLoad(Transform pLinkPoint)
    {
        inLoading = true;
        m_LinkPoint = pLinkPoint;
        // The path is built first because SetPosition, which runs at once on a pool hit, moves
        // m_MoveTransform, and CreatePath creates that transform.
        CreatePath(m_SectionData, pLinkPoint);

        m_RoadObject = SceneLoad.GetSceneFromPool(m_SectionData.sectionPath);
        if (m_RoadObject == null)
        {
            // On a pool miss only the request is started; hasLoad stays false until CheckLoadScene
            // sees the request finish.
            m_ResourceRequest = Resources.LoadAsync("RoadRes/" + m_SectionData.sectionPath);
        }
        else
        {
            hasLoad = true;
            SetPosition();
        }
    }

    public void ScreenCGPointsInScene(GameObject goRoot)
    {
        // Only roots whose name starts with CG in any letter case are scanned, and only direct
        // children of their CG child are registered.
        if (goRoot == null || !goRoot.name.ToUpper().StartsWith("CG"))
        {
            return;
        }

        Transform tmRoot = goRoot.transform.FindChild("CG");

        if (tmRoot == null)
        {
            return;
        }

        foreach (Transform tm in tmRoot)
        {
            if (tm.name.ToUpper().StartsWith("CG"))
            {
                CgPoint.AddPoint(tm);
            }
        }
    }

    /// <summary>
    /// 检查是否加载了地图
    /// 有加载就返回true
    /// </summary>
    /// <returns></returns>
    public bool CheckLoadScene()
    {
        if (hasLoad)
        {
            return true;
        }

        // Reached only after a pool miss, so DoLoad must have run first to create the request.
        if (!m_ResourceRequest.isDone)
        {
            return false;  //还没有加载成功
        }

        // Marked loaded even when the asset is missing or the section was released, so polling
        // ends in every finished case.
        hasLoad = true;
        if (m_ResourceRequest.asset == null)
        {
            Debug.LogError("can not find Road of " + m_SectionData.sectionPath);
            return true; //加载失败
        }

        if (m_HasRelease == true)//已经被释放了
        {
            return true;
        }

        m_RoadObject = Object.Instantiate(m_ResourceRequest.asset) as GameObject; //实例化
        m_RoadObject.name = m_SectionData.sectionPath;
        // The RoadPoint removal and the side settings below apply only to freshly instantiated
        // roads; pooled roads are reused as they were left.
        Transform tm = m_RoadObject.transform.FindChild("RoadPoint"); //删除宽带参考点
        if (tm != null)
        {
            Object.DestroyObject(tm.gameObject);
        }

        // 调整侧面的层次
        Vector3 _v;
        string[] _arrSide = new string[] { "RoadSideL", "RoadSideR" };
        for (int i = 0; i < _arrSide.Length; ++i)
        {
            tm = m_RoadObject.transform.FindChild(_arrSide[i]);
            if (tm != null)
            {
                // Each side found is moved to the Roadsize layer, stretched to a local z scale of
                // 6 and lowered to a local y of -1.
                tm.gameObject.layer = LayerMask.NameToLayer("Roadsize");

                _v = tm.gameObject.transform.localScale;
                _v.z = 6;

                tm.gameObject.transform.localScale = _v;

                _v = tm.gameObject.transform.localPosition;
                _v.y = -1;

                tm.gameObject.transform.localPosition = _v;
            }
        }
        //层次调整Ok

        ScreenCGPointsInScene(m_RoadObject);
        MappingMgr.SetMapIndex(m_RoadObject);
        // Batching is deferred to the added component's Start, which merges the children in chunks
        // over several frames.
        m_RoadObject.AddComponent<SectionCombine>(); //合并地图静态物件
        SetPosition();
        return true; //加载成功
    }

    /// <summary>
    /// 设置位置
    /// </summary>
    private void SetPosition()
    {
        m_RoadObject.GetComponent<SceneSet>().HideRoadMark();
        m_RoadObject.transform.parent = GetSceneRoot().transform;
        // With no link point this is the first section: the road sits at SectionDispose.StartPoint
        // with zero rotation, and the mover stays where CreatePath put it.
        if (m_LinkPoint == null)
        {
            m_RoadObject.transform.position = SectionDispose.StartPoint;
            m_RoadObject.transform.eulerAngles = Vector3.zero;
        }
        else
        {
            m_RoadObject.transform.position = m_LinkPoint.position;
            m_RoadObject.transform.eulerAngles = m_LinkPoint.eulerAngles;
            m_RoadObject.transform.localScale = new Vector3(m_SectionData.scaleX, m_SectionData.scaleX, m_SectionData.scaleX);

            m_MoveTransform.transform.position = m_LinkPoint.position;
            m_MoveTransform.transform.eulerAngles = m_LinkPoint.eulerAngles;
        }
        linkTransform = m_RoadObject.transform.FindChild("RoadLink");
    }

    public Transform GetPointOf(float pLenght)
    {
        // Distances are clamped just short of the end; with length 200, an input of 250 becomes
        // 199.9.
        if (pLenght >= m_PathLenght)
        {
            pLenght = m_PathLenght - 0.1f;
        }
        float _precent = pLenght / m_PathLenght;
        // The tween lasts 1 second, so the fraction is also its time: 50 of 200 gives 0.25.
        m_Tweener.position = _precent;

        // When the rotation quaternion's x component is nonzero, the roll (z Euler angle) is
        // cleared and pitch and yaw are kept.
        if (m_MoveTransform.rotation.x != 0)
        {
            m_MoveTransform.eulerAngles = new Vector3(m_MoveTransform.eulerAngles.x, m_MoveTransform.eulerAngles.y, 0);
        }
        return m_MoveTransform;
    }

    public float PathLenght()
    {
        return m_PathLenght;
    }

    public RoadType roadType
    {
        get
        {
            return m_SectionData.sectionType;
        }
    }

    /// <summary>
    /// 创建运动轨迹
    /// </summary>
    private void CreatePath(SectionData pSectionData, Transform pLinkPoint)
    {
        m_PathLenght = pSectionData.sectionLenght;
        //1. 获得路段连接点.
        Transform _localTm = SectionDispose.CreateLinkPoint(pLinkPoint, pSectionData); //连接到下面场景上的点.
        // The root that holds the link point is renamed and kept as m_PointObj, so Release
        // destroys the whole point hierarchy.
        _localTm.parent.name = "ScenePoint";

        m_MoveTransform = new GameObject("SceneMove").transform;

        //路径上的点
        m_Points = SectionDispose.CreatePoints(_localTm, pSectionData);  //设置运动路线上的点
        m_PointObj = _localTm.parent.gameObject;  //点的父对象用于管理运动路线上的点的物体

        PlugVector3Path _vPath = new PlugVector3Path(m_Points, false, PathType.Linear).OrientToPath();

        m_Tweener = HOTween.To(m_MoveTransform, 1f, new TweenParms().Prop("position", _vPath).Ease(EaseType.Linear));
        m_Tweener.loops = -1; //是否循环
        // The 1 second duration lets GetPointOf use a length fraction as tween time, and the tween
        // is paused so that only setting its position moves the mover.
        m_Tweener.Pause();
    }

    /// <summary>
    /// 重置路线
    /// </summary>
    public void ResetPath()
    {
        if (m_RoadObject == null)
        {
            return;
        }

        //1.场景移动
        Vector3 _resetPoint = SectionMgr.GetResetPoint(m_RoadObject.transform.position);
        // Road, mover and every cached point are shifted through the same SectionMgr.GetResetPoint
        // mapping, then the tween is rebuilt from the shifted points.
        m_RoadObject.transform.position = _resetPoint;

        //2.挂点移动
        _resetPoint = SectionMgr.GetResetPoint(m_MoveTransform.transform.position);
        m_MoveTransform.transform.position = _resetPoint;

        //2.1 点的移动
        for (int i = 0; i < m_Points.Length; i++)
        {
            Vector3 _resetP = SectionMgr.GetResetPoint(m_Points[i]);
            m_Points[i] = _resetP;
        }

        //3. 重组路线
        PlugVector3Path _vPath = new PlugVector3Path(m_Points, false, PathType.Linear).OrientToPath();
        m_Tweener = HOTween.To(m_MoveTransform, 1f, new TweenParms().Prop("position", _vPath).Ease(EaseType.Linear));
        m_Tweener.Pause();
    }

    public void Hide()
    {
        if (m_RoadObject != null)
        {
            m_RoadObject.SetActive(false);
        }
    }

    public void Show()
    {
        if (m_RoadObject != null)
        {
            m_RoadObject.SetActive(true);
        }
    }

    public void ResetSceneRoadLen(float pAllRoadLen)
    {
        if (m_RoadObject == null)
        {
            Debug.LogError("RoadObject is null, erro to ResetSceneRoadlen");
            return;
        }
        m_RoadObject.GetComponent<SceneSet>().ResetScenePoints(pAllRoadLen, PathLenght(), this);
    }

    /// <summary>
    /// 释放掉路段
    /// </summary>
    public void Release()
    {
        inLoading = false;
        m_HasRelease = true;

        if (m_RoadObject != null)
        {
            // The road is parked far above the scene before it goes back to the pool.
            m_RoadObject.transform.position = new Vector3(0, 10000, 0);
            SceneLoad.AddToScenePool(m_RoadObject);
        }

        if (m_Tweener != null)
        {
            m_Tweener.Kill();
        }

        if (m_PointObj != null)
        {
            Object.DestroyObject(m_PointObj);
        }

        if (m_MoveTransform != null)
        {
            Object.DestroyObject(m_MoveTransform.gameObject);
        }
    }
}

/// <summary>
/// Merges the road's children for static batching one chunk at a time, waiting 0.1 seconds between
/// chunks.
/// </summary>
public class SectionCombine : MonoBehaviour
{
    private int m_Count = 0;

    void Start()
    {
        StartCoroutine("DoCombine");
    }

    IEnumerator DoCombine()
    {
        int _index = 0;
        int _count = 0;
        int _oneLen = 30;  //每次合并的长度
        List<GameObject> _list = new List<GameObject>();
        while (_index < transform.childCount)
        {
            _list.Clear();
            _count = transform.childCount - _index;
            // When 30 or fewer children remain, the count becomes the full child count and the
            // guard below stops at the last child; with 75 children the chunks are 0–29, 30–59,
            // then 60–74.
            _count = _count <= _oneLen ? transform.childCount : _oneLen;
            for (int i = 0; i < _count; i++)
            {
                if (transform.childCount > _index)
                {
                    _list.Add(transform.GetChild(_index++).gameObject);
                }
            }
            StaticBatchingUtility.Combine(_list.ToArray(), gameObject);
            yield return new WaitForSeconds(0.1f);
        }
    }
}
