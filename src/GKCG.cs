/*
 * Builds the list of CG object descriptions for a set of StoryCg ids. CGData looks up each id in
 * the StoryCg CSV table and wraps every row it finds in a CGObjectData, which copies that row's
 * fields into properties that can only be set inside the class.
 */
using UnityEngine;
using System.Collections.Generic;

public class CGObjectData
{
    public CGObjectData(StoryCg pStoryCg)
    {
        cgObjId = pStoryCg.CgObjId;
        modelId = pStoryCg.ModelId;
        headPath = pStoryCg.HeadPath;
        birthPoint = pStoryCg.BirthPoint;
        cgObjType = pStoryCg.CgObjType;
        rotation = pStoryCg.Rotation;
        cgObjFxInfo = pStoryCg.CgObjFx;

    }

    /// <summary>
    /// 唯一id标识
    /// </summary>
    public string cgObjId
    {
        get; private set;
    }

    public int modelId
    {
        get; private set;
    }

    public string headPath
    {
        get; private set;
    }

    public string birthPoint
    {
        get; private set;
    }

    public int cgObjType
    {
        get; private set;
    }

    public Vector3 rotation
    {
        get; private set;
    }

    public string cgObjFxInfo
    {
        get; private set;
    }
}

public class CGData
{
    public List<CGObjectData> cgObjectList;

    public CGData(int[] pStoryCgIds)
    {
        cgObjectList = new List<CGObjectData>();
        // An empty id array leaves the list empty. Ids with no table row are skipped, so the list
        // can be shorter than the input; for example, three ids with one missing row give two
        // entries.
        if (pStoryCgIds.Length <= 0)
        {
            return;
        }

        foreach (int id in pStoryCgIds)
        {
            StoryCg storyCg = CsvTable<StoryCg>.GetRow(id);
            if (storyCg == null)
            {
                continue;
            }

            CGObjectData cgData = new CGObjectData(storyCg);
            cgObjectList.Add(cgData);
        }
    }
}
