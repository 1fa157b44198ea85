/*
 * Parses special prop spawn settings into one PropSpecialData per PropBirthGroup row found. Each
 * entry takes the row's PropDis and PropProb and splits its PropSpecial field into
 * "key:propId:prob:row" pieces. The three maps share the same keys, so one key looks up the prop
 * id, probability and row of a single piece.
 */
using UnityEngine;
using System.Collections.Generic;

public class PropSpecialData
{
    public PropSpecialData(PropBirthGroup pPropBirthGroup)
    {
        PropDis = pPropBirthGroup.PropDis;
        PropProb = pPropBirthGroup.PropProb;
    }
    public Dictionary<int, int> mapProb
    {
        get; set;
    }

    public Dictionary<int, int> mapRow
    {
        get; set;
    }

    public Dictionary<int, int> mapPropId
    {
        get; set;
    }

    public int PropDis
    {
        get; set;
    }

    public int PropProb
    {
        get; set;
    }
}

public class PropSpecial
{
    public PropSpecial(int[] pPropBirthGroupIds)
    {
        propSpecialList = new List<PropSpecialData>();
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

            // A row yields an entry even when none of its pieces is valid; its maps are then
            // empty.
            string[] propSpecial = propBirthGroup.PropSpecial.Split(';');

            PropSpecialData specialData = new PropSpecialData(propBirthGroup);
            specialData.mapPropId = new Dictionary<int, int>();
            specialData.mapProb = new Dictionary<int, int>();
            specialData.mapRow = new Dictionary<int, int>();
            for (int i = 0; i < propSpecial.Length; i++)
            {
                string[] values = propSpecial[i].Split(':');
                // Pieces with fewer than four fields are skipped. For example, "2:105:30:1" maps
                // key 2 to prop 105, probability 30 and row 1.
                if (values.Length < 4)
                {
                    continue;
                }

                int key = CsvDispose.StringToInt(values[0]);
                int addPropId = CsvDispose.StringToInt(values[1]);
                int prob = CsvDispose.StringToInt(values[2]);
                int row = CsvDispose.StringToInt(values[3]);
                // Dictionary.Add throws on a repeated key, so each key may appear only once per
                // row. A repeat throws on the first Add and ends the constructor.
                specialData.mapPropId.Add(key, addPropId);
                specialData.mapProb.Add(key, prob);
                specialData.mapRow.Add(key, row);
            }
            propSpecialList.Add(specialData);
        }
    }
    public List<PropSpecialData> propSpecialList
    {
        get; private set;
    }
}
