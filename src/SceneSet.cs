/*
 * Places 20 road marker objects along one road section and stamps each with its distance along the
 * whole road and its section index. The first ResetScenePoints call creates the markers under this
 * object from the RoadPoint resource and collects the EnterTurn and LevelTurn children. Later
 * calls reuse the same markers and only rewrite their values and turn them back on. HideRoadMark
 * turns them all off.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 道路功能下的 起始區塊設定
/// </summary>
public class SceneSet : MonoBehaviour
{
    /// <summary>
    /// Example: a section of length 100 gives spacing 5, with markers at 0, 5 and so on up to 95;
    /// none sits at the section's end.
    /// </summary>
    private const int RoadDis = 20;//每段道路的標記點數量
	public RoadType roadType = RoadType.Straight;//行進類型
	public bool canDrift = false;//是否有漂移區塊
    private List<GameObject> m_ScenePointList;
    private List<GameObject> m_ShowObjList;

    public void HideRoadMark()
    {
        if (m_ScenePointList == null)
            return;

        // m_ShowObjList is built together with m_ScenePointList, so the null check above covers
        // both lists.
        for (int i = 0; i < m_ScenePointList.Count; i++)
        {
            m_ScenePointList[i].SetActive(false);
        }
        for (int i = 0; i < m_ShowObjList.Count; i++)
        {
            m_ShowObjList[i].SetActive(false);
        }
    }

    public void ResetScenePoints(float pAllRoadLen, float pRoadLen, SceneSection pSceneSection)
    {
        // A true result means the markers were just created with correct values, so there is
        // nothing to update. The reuse loop needs all RoadDis markers to exist.
        if (CreateRoadPoint(pAllRoadLen, pRoadLen, pSceneSection))
            return;

        float dis = pRoadLen / RoadDis;
        float lenggth = 0.0f;
        for (int i = 0; i < RoadDis; i++)
        {
            GameObject point = m_ScenePointList[i];
            ScenePoint scenePoint = point.GetComponent<ScenePoint>();
            lenggth = dis * i;
            scenePoint.RoadLen = pAllRoadLen + lenggth;
            scenePoint.sectionIndex = pSceneSection.sectionIndex;
            point.SetActive(true);
        }
        foreach (GameObject showObj in m_ShowObjList)
        {
            showObj.SetActive(true);
        }
    }

    private bool CreateRoadPoint(float pAllRoadLen, float pRoadLen, SceneSection pSceneSection)
    {
        // Returns false when markers already exist, sending the caller down the reuse path.
        if (m_ScenePointList != null)//已經有了
            return false;

        float dis = pRoadLen / RoadDis;
        float lenggth = 0.0f;
        m_ScenePointList = new List<GameObject>();
        for (int i = 0; i < RoadDis; i++)
        {
            lenggth = dis * i;
            Transform trans1 = pSceneSection.GetPointOf(lenggth);
            Object obj = Resources.Load("RoadPoint/RoadPoint", typeof(GameObject));
            GameObject point1 = Instantiate(obj) as GameObject;
            point1.name = "RoadMark";
            point1.transform.parent = this.gameObject.transform;
            point1.transform.position = trans1.position;
            point1.transform.eulerAngles = trans1.eulerAngles;
            ScenePoint scenePoint = point1.AddComponent<ScenePoint>();
            scenePoint.RoadLen = pAllRoadLen + lenggth;
            scenePoint.sectionIndex = pSceneSection.sectionIndex;
            m_ScenePointList.Add(point1);

            // Once the second marker exists, the two yaws are compared on the short way round.
            // Example: 350 and 10 differ by 340, which wraps to 20 and does not exceed the limit.
            // A larger gap sets the first marker's yaw to the second's.
            if (i == 1)
            {
                Vector3 vecf = m_ScenePointList[0].transform.eulerAngles;
                float angleY, angleDiff;
                angleY = vecf.y;
                angleDiff = angleY - point1.transform.eulerAngles.y;

                angleDiff = Mathf.Abs(angleDiff);
                if (angleDiff > 180) angleDiff = 360 - angleDiff;

                if (angleDiff > 20)
                {
                    Debug.Log("Begin CreateRoadPoint src=" + this.gameObject.name);
                    Debug.Log("Fix the first point bug!WWWWWWWWWWWWWWWWWWW=" + m_ScenePointList[0].transform.eulerAngles);
                    m_ScenePointList[0].transform.eulerAngles = new Vector3(m_ScenePointList[0].transform.eulerAngles.x, point1.transform.eulerAngles.y, m_ScenePointList[0].transform.eulerAngles.z);
                }
            }
        }
        m_ShowObjList = new List<GameObject>();
        // Only children that exist are added, so the list may hold zero, one or two objects.
        Transform tmpTrans = transform.FindChild("EnterTurn");
        if (tmpTrans != null)
            m_ShowObjList.Add(tmpTrans.gameObject);
        tmpTrans = transform.FindChild("LevelTurn");
        if (tmpTrans != null)
            m_ShowObjList.Add(tmpTrans.gameObject);

        return true;
    }

    private void OnDestroy()
    {
        if (m_ScenePointList != null)
            m_ScenePointList.Clear();
        m_ScenePointList = null;
    }
}
