/*
 * Keeps a single static registry of waypoint transforms by name. The first transform registered
 * under a name wins, and GetPoint returns null and logs a warning for an unknown name.
 */
using UnityEngine;
using System.Collections.Generic;

public class CgPoint
{
    private static readonly CgPoint m_Instance = new CgPoint();

    /// <summary>
    /// 路标点索引
    /// </summary>
    private Dictionary<string, Transform> m_PointDict;

    /// <summary>
    ///路标点 
    /// </summary>
    private CgPoint()
    {
        m_PointDict = new Dictionary<string, Transform>();
    }

    /// <summary>
    /// 清理所有点
    /// </summary>
    public static void ClearPoint()
    {
        m_Instance.m_PointDict.Clear();
    }

    /// <summary>
    /// 获取路标点
    /// </summary>
    /// <param name="pName"></param>
    /// <returns></returns>
    public static Transform GetPoint(string pName)
    {
		Transform pTransform = null;
        m_Instance.m_PointDict.TryGetValue(pName,out pTransform);
        if (pTransform == null)
        {
            Debug.LogWarning("can not find poitn of " + pName);
        }
        return pTransform;
    }

    /// <summary>
    /// 添加一个新的路标
    /// </summary>
    /// <param name="pPoint"></param>
    public static void AddPoint(Transform pPoint)
    {
        // Instantiated copies register under the prefab name; for example, "Start(Clone)" is
        // stored as "Start". A null pPoint throws here.
        string temp = pPoint.name.Replace("(Clone)",string.Empty);
        if (m_Instance.m_PointDict.ContainsKey(temp))
        {
            return;
        }
        else
        {
            m_Instance.m_PointDict.Add(temp, pPoint);
        }
    }
}
