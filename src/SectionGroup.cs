/*
 * Groups every row of the Road CSV table by GroupId once, through a singleton built on first use,
 * and answers lookups by group and road type with new UseSection lists.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 地图组管理.
/// 因为地图有环形的
/// 管理每组地图的组成
/// </summary>
public class SectionGroup
{
    private static SectionGroup m_Instance;
    private Dictionary<int, List<Road>> m_RoadGroupDict;

    private SectionGroup()
    {
        List<Road> _list = null;
        m_RoadGroupDict = new Dictionary<int, List<Road>>();
        // Rows are added to each group list in the order the table enumerates them.
        foreach (Road _road in CsvTable<Road>.GetTable().Values)
        {
            if (!m_RoadGroupDict.TryGetValue(_road.GroupId, out _list))
            {
                _list = new List<Road>();
                m_RoadGroupDict.Add(_road.GroupId, _list);
            }
            _list.Add(_road);
        }
    }

    private static SectionGroup Instance()
    {
        if (m_Instance == null)
        {
            m_Instance = new SectionGroup();
        }
        return m_Instance;
    }

    /// <summary>
    /// 获得组地图列表
    /// </summary>
    /// <param name="pGroupId"></param>
    /// <param name="pRoadType"></param>
    /// <returns></returns>
    public static List<UseSection> GetUseSection(int pGroupId, int pRoadType)
    {
        return Instance()._GetUseSection(pGroupId, pRoadType);
    }

    /// <summary>
    /// 获得组地图列表
    /// </summary>
    private List<UseSection> _GetUseSection(int pGroupId, int pRoadType)
    {
        List<UseSection> _list = new List<UseSection>();
        List<Road> _roadList;
        // An unknown group logs an error and yields an empty list rather than null.
        if (!m_RoadGroupDict.TryGetValue(pGroupId, out _roadList))
        {
            Debug.LogError("road list is null(GroupId:" + pGroupId + ", RoadType:" + pRoadType + ")");
            return _list;
        }
        for (int i = 0; i < _roadList.Count; i++)
        {
            if (_roadList[i].RoadType == pRoadType)
            {
                // Each match gets a fresh UseSection with only roadId and sectionName set; its
                // other fields keep their defaults.
                UseSection _us = new UseSection();
                _us.roadId = _roadList[i].ID;
                _us.sectionName = _roadList[i].RoadName;
                _list.Add(_us);
            }
        }
        return _list;
    }
}
