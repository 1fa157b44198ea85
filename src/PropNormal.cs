/*
 * Builds normal prop spawn data. For each PropBirthGroup row found, CsvDispose.StrToListDict
 * parses the PropId field into a list of dictionaries, and one PropNormalData is added per
 * dictionary. Each entry also gets the row's PropRowCount parsed into a dictionary.
 */
using UnityEngine;
using System.Collections.Generic;


public class PropNormal
{
    public PropNormal(int[] pPropBirthGroupIds)
    {
        propBirthList = new List<PropNormalData>();
        // An empty id array leaves the list empty, and ids with no table row are skipped.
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
            List<Dictionary<int, int>> propIdList = CsvDispose.StrToListDict(propBirthGroup.PropId, ',', ':', ';');
            foreach (Dictionary<int, int> propId in propIdList)
            {
                PropNormalData data = new PropNormalData(propBirthGroup);
                data.propId = propId;
                // PropRowCount is parsed once per entry, so every entry from one row gets the same
                // row counts.
                data.RowCount = CsvDispose.StrToDict(propBirthGroup.PropRowCount, ':', ';');
                propBirthList.Add(data);
            }
        }
    }
    public List<PropNormalData> propBirthList
    {
        get; private set;
    }
}
