/*
 * Parses a check point string of the form "propId:pointType;propId:pointType" into a list of
 * PropFixData pairs.
 */
using System.Collections.Generic;
using System;

public class GKCheckPoint
{
    public GKCheckPoint(string pCheckValues)
    {
        checkPointList = new List<PropFixData>();
        if (string.IsNullOrEmpty(pCheckValues))
        {
            return;
        }

        //1为出生点，2为记录点（Story）
        string[] propFixArr = pCheckValues.Split(';');
        foreach (string curFixStr in propFixArr)
        {
            string[] values = curFixStr.Split(':');
            // Pieces with fewer than two colon fields are skipped, such as the empty piece after a
            // trailing ';'. Extra fields are ignored, so "5:1:9" yields (5, 1).
            if (values.Length < 2)
            {
                continue;
            }
            int propId = CsvDispose.StringToInt(values[0]);

            int pointType = CsvDispose.StringToInt(values[1]);
            
            // The point type goes into PropFixData's PropDis slot.
            checkPointList.Add(new PropFixData(propId, pointType));
        }
    }


    public List<PropFixData> checkPointList
    {
        get; private set;
    }

}
