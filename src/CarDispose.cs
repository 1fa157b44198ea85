/*
 * Static helpers for car objects: toggling overtake trigger children, lazily caching a car paint
 * shader and a sky texture, and estimating where a position lies along a HOTween path.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class CarDispose
{
    static Shader m_FlashShader;

    static Texture m_SkyMap;
    static bool isCached = false;

    public static void ShowOverTakeBox(GameObject pParent, bool pShow)
    {
        if (pParent == null)
        {
            return;
        }

        List<Transform> pTransList = new List<Transform>();

        // Collects the transforms that ToolDispose.GetChilds finds under the name in
        // CarConst.OverTakeBox, so every overtake box on the car is toggled together.
        ToolDispose.GetChilds(pParent.transform, CarConst.OverTakeBox, ref pTransList);

        foreach (Transform t in pTransList)
        {
            t.gameObject.SetActive(pShow);
        }
    }

    public static Shader GetFlashShader()
    {
        // Both loaders cache on first success; a failed lookup leaves the field null and is
        // retried on the next call.
        if (m_FlashShader == null)
        {
            m_FlashShader = Shader.Find("SM/CarPaint");
        }
        return m_FlashShader;
    }

    public static Texture GetSkyTexture()
    {
        if (m_SkyMap == null)
        {
            m_SkyMap = Resources.Load("Cars/Map") as Texture;
        }
        return m_SkyMap;
    }
    public static void ToFlashShader(Transform trans)
    {

    }

    /// <summary>
    /// Estimates the path fraction, from 0 to 1, nearest to pPosition by comparing the distances of
    /// the two ends of the current interval and moving the farther end to the midpoint, ten times
    /// in all, which narrows the interval to 1/1024 of the path.
    /// </summary>
    public static float GetInRoadPoint(Tweener pTweener, Vector3 pPosition)
    {
        float startPoint = 0.0f;
        float endPoint = 1.0f;
        float startDistance = 0;
        float endDistance = 0;
        float target = 0;

        //进行10次循环寻径
        for (int i = 0; i < 10; i++)
        {
            startDistance = Vector3.Distance(pTweener.GetPointOnPath(startPoint), pPosition);
            endDistance = Vector3.Distance(pTweener.GetPointOnPath(endPoint), pPosition);
            // Equal end distances end the search early and return the start of the interval.
            if (startDistance == endDistance)
            {
                return startPoint;
            }
            else if (startDistance > endDistance)
            {
                // The start is farther away, so the search moves toward the end: from [0, 1] the
                // interval becomes [0.5, 1].
                startPoint = (startPoint + endPoint) / 2f;
            }
            else
            {
                endPoint = (startPoint + endPoint) / 2f;
            }
        }
        //找到差不多了，找个中间点
        target = (startPoint + endPoint) / 2f;
        // The midpoint of the final interval is returned; for example [0.75, 0.7509765625] gives
        // about 0.7505.
        return target;
    }
}
