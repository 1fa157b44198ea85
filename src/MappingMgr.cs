using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 光照贴图管理: the scenes whose light maps the level's road sections use, in light map order; a
/// loaded section's renderers take the light map index of its scene (road names are
/// "scene_part").
/// </summary>
public class MappingMgr
{
    private static List<string> m_SceneList = new List<string>();
    private static List<string> m_LightMapList = new List<string>();

    public static void ClearLightMap()
    {
        m_SceneList.Clear();
    }

    public static void AddSceneLightMap(string pSceneName)
    {
        m_SceneList.Add(pSceneName);
    }

    /// <summary>
    /// The scenes added since the clear become the light maps in use.
    /// </summary>
    public static void ResetLightMap()
    {
        m_LightMapList = new List<string>(m_SceneList);
    }

    public static void SetMapIndex(GameObject pRoadObject)
    {
        int tIndex = pRoadObject.name.IndexOf('_');
        if (tIndex < 0)
        {
            return;
        }
        int tMapIndex = m_LightMapList.IndexOf(pRoadObject.name.Substring(0, tIndex));
        foreach (Renderer tRenderer in pRoadObject.GetComponentsInChildren<Renderer>())
        {
            tRenderer.lightmapIndex = tMapIndex;
        }
    }
}
