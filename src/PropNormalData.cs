/*
 * Copies a prop birth group's distance, probability and count into a spawn record; the group must
 * not be null. The two dictionaries and curCount start empty or zero and are left for callers to
 * fill.
 */
using System.Collections.Generic;
using UnityEngine;

public class PropNormalData
{
    public PropNormalData(PropBirthGroup pPropBirthGroup)
    {
        propDis = pPropBirthGroup.PropDis;
        propProb = pPropBirthGroup.PropProb;
        propCount = pPropBirthGroup.PropCount;
    }

    public Dictionary<int, int> propId = new Dictionary<int, int>();

    /// <summary>
    /// 生成距离（1.5秒走50米*n）
    /// </summary>
    public int propDis
    {
        get;
        private set;
    }

    /// <summary>
    /// 生成道具概率
    /// </summary>
    public int propProb
    {
        get;
        private set;
    }

    /// <summary>
    /// 生成道具数量
    /// </summary>
    public int propCount
    {
        get;
        private set;
    }

    public Dictionary<int, int> RowCount = new Dictionary<int, int>();

    /// <summary>
    /// 当前数量
    /// </summary>
    public int curCount { get; set; }
}
