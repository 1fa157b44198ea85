/*
 * Describes one stretch of route for a single mover and builds the curved path it follows, one
 * section at a time. Each call to GetPaths fetches the next section from SectionMgr, attaches a
 * new link point after the current one and returns a curved, path-oriented HOTween path through
 * the section's points. The m_FirstLoad flag lets the section already prepared by the constructor
 * or Copy be handed out once before the route advances. Copy gives each mover its own link
 * transform so movers can travel the same roads independently. LessStraightCount and story mode
 * force straight sections for a number of loads.
 */
using System;
using UnityEngine;
using Holoville.HOTween.Plugins;

/// <summary>
/// 移動路線 區塊
/// </summary>
public class MoveSection
{
    /// <summary>
    /// Index into the normal section sequence; LoadNextUseSection passes it by ref to SectionMgr,
    /// which may change it.
    /// </summary>
    private int m_SectionIndex;//區塊的Index
    /// <summary>
    /// 區塊資料
    /// </summary>
    public SectionData m_SectionData;
    /// <summary>
    /// 接續下一段的位置
    /// </summary>
    private Transform m_LinkTm;
    private CameraPath m_CameraPath;
    private CameraPathAnimator m_CameraAni;
    private bool m_FirstLoad;
    private Holoville.HOTween.Path.HOPath m_Hopath;
    private GameObject m_RoadPoint;
    private float m_PathLength;//道路長度

    /// <summary>
    /// Holds the world euler angles of the previous link point, captured just before
    /// LoadNextUseSection replaces the link.
    /// </summary>
    public Vector3 RoadAngles
    {
        get { return m_RoadAngles; }
        set { m_RoadAngles = value; }
    }//道路旋轉角度
    private Vector3 m_RoadAngles = Vector3.zero;

    private Vector3[] m_Points;
    /// <summary>
    /// Index into the special section sequence, used in place of m_SectionIndex while
    /// SectionMgr.inSpecial is set.
    /// </summary>
    private int m_SpecialSecionIndex;
    private int m_ChangeIndex = -1;
    /// <summary>
    /// 強制往直線走幾次，超過則恢復正常
    /// 該值超過0時，道路強制成直線
    /// </summary>
    private int m_StraightCount;
    /// <summary>
    /// 是否使用直線移動的
    /// </summary>
    private bool m_UseStraight;
    public EndSpecialHandle endSpecial;
    public StartSpecialHandle startSpecial;

    /// <summary>
    /// 新建區塊路線
    /// </summary>
    /// <param name="pSectionIndex">區塊的Index</param>
    /// <param name="pLastPoint">最後節點</param>
    /// <param name="pFirstLoad">是否初始化</param>
    public MoveSection(int pSectionIndex, Transform pLastPoint, bool pFirstLoad = true)
    {
        // m_FirstLoad is still false while the constructor runs, so with pFirstLoad true the call
        // below really loads a section. Setting the flag afterwards makes the first GetPaths
        // return those points instead of advancing again.
        m_SectionIndex = pSectionIndex;
        m_LinkTm = pLastPoint;
        if (pFirstLoad)
            LoadNextUseSection();
        m_FirstLoad = pFirstLoad;
    }
    /// <summary>
    /// 路段長度
    /// </summary>
    /// <returns>路段長度</returns>
    public float GetSectionLenght()
    {
        return m_PathLength;
    }

    /// <summary>
    /// 算出往下一段的路線
    /// </summary>
    /// <returns></returns>
    public PlugVector3Path GetPaths()
    {
        // Advances the route unless m_FirstLoad is set. If SectionMgr returns no data, m_Points
        // still holds the previous section, so the same path is returned again.
        LoadNextUseSection();
        return new PlugVector3Path(m_Points, true, Holoville.HOTween.PathType.Curved).OrientToPath();
    }

    /// <summary>
    /// Section Index
    /// </summary>
    public int SectionIndex
    {
        get { return m_SectionIndex; }
    }

    public Transform LinkTm
    {
        get { return m_LinkTm; }
    }

    /// <summary>
    /// 複製一個          
    /// 玩家和怪物都會停在面前一些距離，所以都會有自己的MoveSection
    /// 該方法為複製一個相同的出來
    /// </summary>
    /// <returns></returns>
    public MoveSection Copy()
    {
        // Passing false skips loading, so the copy starts with no points until they are rebuilt
        // below.
        MoveSection nResult = new MoveSection(this.SectionIndex, m_LinkTm, false);
        nResult.m_SectionData = this.m_SectionData;
        nResult.m_SectionIndex = this.m_SectionIndex;

        nResult.m_SpecialSecionIndex = this.m_SpecialSecionIndex;
        nResult.m_StraightCount = this.m_StraightCount;

        // The copy gets its own "section" parent that sits where the current link's parent sits.
        // Its "Link" child is posed from the section's linkPosition and linkAngle. Advancing the
        // copy then moves only this new link and never the original's. If m_LinkTm is null, the
        // copy keeps the null link it received from the constructor.
        GameObject nPuteTransParent = new GameObject("section");
        if (m_LinkTm != null)
        {
            //把連進來的 Transform 的關係結構複製過去
            Transform nParent = m_LinkTm.parent;
            nPuteTransParent.transform.parent = nParent.parent;
            nPuteTransParent.transform.position = nParent.position;
            nPuteTransParent.transform.rotation = nParent.rotation;
            nPuteTransParent.transform.localScale = nParent.localScale;

            //加入獨立的進入點，這樣當前路線的 section 才不會被影響到
            nResult.m_LinkTm = new GameObject("Link").transform;
            nResult.m_LinkTm.transform.parent = nPuteTransParent.transform;
            nResult.m_LinkTm.transform.localPosition = this.m_SectionData.linkPosition;
            nResult.m_LinkTm.transform.localRotation = Quaternion.Euler(this.m_SectionData.linkAngle);
            nResult.m_LinkTm.transform.localScale = Vector3.one;
        }

        // Rebuilds points from the copy's own link, so they match the original route without
        // sharing its array.
        nResult.m_Points = SectionDispose.CreatePoints(nResult.m_LinkTm, nResult.m_SectionData);
        nResult.m_PathLength = this.m_PathLength;
        // Makes the copy's first GetPaths return these points rather than skip ahead.
        nResult.m_FirstLoad = true;

        return nResult;
    }

    /// <summary>
    /// 載入下一段已經 in use 的 SectionData
    /// 以便建立下一段道路
    /// </summary>
    private void LoadNextUseSection()
    {
        // Uses up the flag, so the current section is reused exactly once.
        if (m_FirstLoad)
        {
            m_FirstLoad = false;
            return;
        }
        // Straight mode applies to this fetch only and is cleared after it. Example: with
        // m_StraightCount 2, the next two loads are straight and the count falls to 0.
        if (StoryManager.InStory || m_StraightCount > 0) //進入 story mode ，道路要強制成直線
        {
            m_UseStraight = true;
            if (m_StraightCount > 0)
            {
                m_StraightCount--;
            }
        }
        if (!SectionMgr.inSpecial)
        {
            m_SectionData = SectionMgr.GetNextSectionData(ref m_SectionIndex, false, m_UseStraight);
        }
        else
        {
            m_SectionData = SectionMgr.GetNextSpecialSection(ref m_SpecialSecionIndex, false, m_UseStraight);
        }
        m_UseStraight = false;
        if (m_SectionData == null)
        {
            return;
        }
        // Only a link that hangs under a parent updates m_RoadAngles, so RoadAngles keeps its last
        // value when the link is a root transform.
        if (m_LinkTm != null && m_LinkTm.parent != null)
        {
            m_RoadAngles = m_LinkTm.eulerAngles;
        }
        m_LinkTm = SectionDispose.CreateLinkPoint(m_LinkTm, m_SectionData);
        m_Points = SectionDispose.CreatePoints(m_LinkTm, m_SectionData);
        m_PathLength = m_SectionData.sectionLenght;
    }

    /// <summary>
    /// 重設路徑，重算路徑
    /// </summary>
    public Holoville.HOTween.Plugins.PlugVector3Path ReGetPlugPath()
    {
        // Moves the link's parent and every stored point through SectionMgr.GetResetPoint,
        // changing m_Points in place, then builds a fresh path from them. This method needs
        // m_LinkTm and its parent to exist.
        Vector3 resetP = SectionMgr.GetResetPoint(m_LinkTm.parent.transform.position);
        m_LinkTm.parent.transform.position = resetP;
        for (int i = 0; i < m_Points.Length; i++)
        {
            Vector3 tmpv3 = SectionMgr.GetResetPoint(m_Points[i]);
            m_Points[i] = tmpv3;
        }
        return new PlugVector3Path(m_Points, true, Holoville.HOTween.PathType.Curved).OrientToPath();
    }

    /// <summary>
    /// 故事模式或是強制直線運動
    /// </summary>
    public void SetToFirstLoad()
    {
        // The next GetPaths returns the current points again instead of loading the next section.
        m_FirstLoad = true;
    }

    /// <summary>
    /// 強制往直線走幾次
    /// </summary>
    /// <param name="pMaxIndex">可以走的最遠距離Index</param>
    public void LessStraightCount(int pMaxIndex)
    {
        // The count is the distance from this mover's current index to pMaxIndex. Example:
        // pMaxIndex 12 with index 9 gives 3 forced straight loads. A result of zero or below
        // forces nothing, because LoadNextUseSection acts only on counts above 0.
        if (!SectionMgr.inSpecial)
            m_StraightCount = pMaxIndex - m_SectionIndex;
        else
            m_StraightCount = pMaxIndex - m_SpecialSecionIndex;
    }
}
