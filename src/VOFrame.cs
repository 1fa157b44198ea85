using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 道路与区块的计算: section indexes, road length, the yaw limiter of the player's car, the pool of
/// road scenes and the holder of a section's path points.
/// </summary>
public class VOFrame
{
    private static string m_ApkKey;
    private static string m_PackageName;

    /// <summary>
    /// Keeps the package's key and name; nothing here checks them.
    /// </summary>
    public static void Init(string pApkKey, string pPackageName)
    {
        m_ApkKey = pApkKey;
        m_PackageName = pPackageName;
    }

    /// <summary>
    /// The index of the section just taken, from the use index that taking it moved one past.
    /// </summary>
    public static int GetSectinIndex(int pUseIndex)
    {
        return pUseIndex - 1;
    }

    /// <summary>
    /// The road length after one more section.
    /// </summary>
    public static float GetRoadLen(float pAllRoadLen, float pSectionLen)
    {
        return pAllRoadLen + pSectionLen;
    }

    /// <summary>
    /// Sets the allowed yaw to pMiddle ± pRange degrees. A window that crosses 0/360 is split in
    /// two: [min, max] in the first list and the wrapped part in the second (empty otherwise).
    /// </summary>
    public static void MarkLimit(float pMiddle, int pRange, ref List<float> pLimitOne, ref List<float> pLimitTwo)
    {
        pLimitOne = new List<float>();
        pLimitTwo = new List<float>();
        float tMin = Wrap(pMiddle) - pRange;
        float tMax = Wrap(pMiddle) + pRange;
        if (tMin < 0f)
        {
            pLimitOne.Add(0f);
            pLimitOne.Add(tMax);
            pLimitTwo.Add(tMin + 360f);
            pLimitTwo.Add(360f);
        }
        else if (tMax > 360f)
        {
            pLimitOne.Add(tMin);
            pLimitOne.Add(360f);
            pLimitTwo.Add(0f);
            pLimitTwo.Add(tMax - 360f);
        }
        else
        {
            pLimitOne.Add(tMin);
            pLimitOne.Add(tMax);
        }
    }

    /// <summary>
    /// The yaw kept inside the window of MarkLimit: a yaw outside goes to the nearest edge. With no
    /// window marked yet the yaw is returned as it is.
    /// </summary>
    public static float Limit(float pEuler, List<float> pLimitOne, List<float> pLimitTwo)
    {
        if (pLimitOne == null || pLimitOne.Count < 2)
        {
            return pEuler;
        }
        float tEuler = Wrap(pEuler);
        List<float> tEdges = new List<float>(pLimitOne);
        if (pLimitTwo != null)
        {
            tEdges.AddRange(pLimitTwo);
        }
        for (int i = 0; i + 1 < tEdges.Count; i += 2)
        {
            if (tEuler >= tEdges[i] && tEuler <= tEdges[i + 1])
            {
                return tEuler;
            }
        }
        float tNear = tEdges[0];
        foreach (float tEdge in tEdges)
        {
            if (Gap(tEuler, tEdge) < Gap(tEuler, tNear))
            {
                tNear = tEdge;
            }
        }
        return tNear;
    }

    private static float Wrap(float pEuler)
    {
        pEuler %= 360f;
        return pEuler < 0f ? pEuler + 360f : pEuler;
    }

    /// <summary>
    /// The angle between two yaws, 0 to 180.
    /// </summary>
    private static float Gap(float pEulerA, float pEulerB)
    {
        return Mathf.Abs(Wrap(pEulerA - pEulerB + 180f) - 180f);
    }

    /// <summary>
    /// Takes one pooled road scene out of the list and shows it again; null when the list is empty.
    /// </summary>
    public static GameObject GetSceneObject(List<GameObject> pSceneList)
    {
        while (pSceneList.Count > 0)
        {
            GameObject tScene = pSceneList[0];
            pSceneList.RemoveAt(0);
            if (tScene != null)
            {
                tScene.SetActive(true);
                return tScene;
            }
        }
        return null;
    }

    /// <summary>
    /// The holder of a section's path points, beside the section's link point under the same root.
    /// </summary>
    public static GameObject CreatePoints(Transform pBrotherTm)
    {
        GameObject tPoints = new GameObject("points");
        tPoints.transform.parent = pBrotherTm.parent;
        tPoints.transform.localPosition = Vector3.zero;
        tPoints.transform.localRotation = Quaternion.identity;
        tPoints.transform.localScale = Vector3.one;
        return tPoints;
    }
}
