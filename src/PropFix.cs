/*
 * Collects fixed prop spawn entries for a level. The PropFix constructor reads each found
 * PropBirthGroup row's PropFix field, a "propId:type;..." string, into PropFixData pairs.
 * AddPropFixList then appends entries that were parsed elsewhere to the same list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gk道具固定出生
/// </summary>
public class PropFixData
{
    public PropFixData(int pPropId, int pPropDis)
    {
        PropId = pPropId;
        PropDis = pPropDis;
    }
    public int PropId { get; set; }


    /// <summary>
    /// PropFix and GKCheckPoint both fill this with the second field of each piece, the point type.
    /// </summary>
    public int PropDis { get; set; }
}
public class PropFix
{
    public PropFix(int[] pPropBirthGroupIds)
    {
        fixBirthList = new List<PropFixData>();
        // An empty id array leaves the list empty, and ids with no PropBirthGroup row are skipped.
        if (pPropBirthGroupIds.Length <= 0)
        {
            return;
        }

        foreach (int id in pPropBirthGroupIds)
        {
            PropBirthGroup propBirthGroup = CsvTable<PropBirthGroup>.GetRow(id);
            if (propBirthGroup == null)
            {
                continue;
            }
            
            string[] propFixArr = propBirthGroup.PropFix.Split(';');
            foreach (string curFixStr in propFixArr)
            {
                string[] values = curFixStr.Split(':');
                // Pieces with fewer than two colon fields are skipped; for example, "7:2" adds
                // prop 7 with type 2.
                if (values.Length < 2)
                {
                    continue;
                }
                int propId = CsvDispose.StringToInt(values[0]);
                //1为出生点，2为记录点（Story）
                int pointType = CsvDispose.StringToInt(values[1]);
                fixBirthList.Add(new PropFixData(propId, pointType));
            }
        }
    }
    public List<PropFixData> fixBirthList
    {
        get; private set;
    }
    /// <summary>
    /// 贼坑爹的设置字符串格式不统一，凑合下吧
    /// </summary>
    public void AddPropFixList(List<PropFixData> pPropFixDataList)
    {
        if (this.fixBirthList == null)
        {
            return;
        }
        // Entries are appended in order, and duplicates are kept.
        foreach (PropFixData data in pPropFixDataList)
        {
            this.fixBirthList.Add(data);
        }

    }



}
