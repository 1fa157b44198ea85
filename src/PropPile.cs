/*
 * Expands prop birth groups into one PropPileData per prop id. For each group id that resolves to
 * a row, the PropId field is split on semicolons. Each resulting id gets its own entry carrying
 * the group's distance, probability and count-probability map. Unknown group ids are skipped, and
 * an empty array gives an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

public class PropPileData
{
    public PropPileData(PropBirthGroup pPropBirthGroup)
    {
        propDis = pPropBirthGroup.PropDis;
        propProb = pPropBirthGroup.PropProb;
        // Parsed with ';' between pairs and ':' inside each, e.g. "1:70;2:30" gives keys 1 and 2
        // with values 70 and 30.
        propNumProb = CsvDispose.StrToDictIntInt(pPropBirthGroup.PropNumProb, ';',':');
    }

    /// <summary>
    /// 道具Id
    /// </summary>
    public int propId {
        get;
        set;
    }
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
    /// 道具数量概率
    /// </summary>
    public Dictionary<int, int> propNumProb
    {
        get;
        private set;
    }
}

public class PropPile
{
    public PropPile(int[] pPropGroups)
    {
        propPileList = new List<PropPileData>();
        if (pPropGroups.Length <= 0)
        {
            return;
        }

        // A group listing two prop ids adds two entries with identical settings apart from propId.
        foreach (int pGp in pPropGroups)
        {
            PropBirthGroup pBg = CsvTable<PropBirthGroup>.GetRow(pGp);
            if(pBg == null)
            {
                continue;
            }
            int[] pPropIds = CsvDispose.StringToInts(pBg.PropId, ';');
            foreach (int pPId in pPropIds)
            {
                PropPileData pPropData = new PropPileData(pBg);
                pPropData.propId = pPId;
                propPileList.Add(pPropData);
            }
        }
    }

    public List<PropPileData> propPileList { get; private set; } 
}
