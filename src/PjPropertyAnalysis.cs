/*
 * Get turns a part id into one PJChildProperty per usable Promote entry, in entry order. A missing
 * row or Promote gives an empty array, never null.
 */
using System.Collections.Generic;

/// <summary>
/// Reads the properties of a part from its PeiJian row: each Promote entry is
/// "propertyId:value[:value...]".
/// </summary>
public static class PjPropertyAnalysis
{
    public static PJChildProperty[] Get(int pPJId)
    {
        PeiJian row = CsvTable<PeiJian>.GetRow(pPJId);
        List<PJChildProperty> list = new List<PJChildProperty>();
        if (row == null || row.Promote == null)
        {
            return list.ToArray();
        }
        foreach (string entry in row.Promote)
        {
            string[] parts = entry.Split(':');
            // An entry without a colon is dropped.
            if (parts.Length < 2)
            {
                continue;
            }
            PJChildProperty child = new PJChildProperty();
            child.pID = CsvDispose.StringToInt(parts[0], 0);
            // Every field after the id gets one slot of values, so "7:0.1:5" splits into three
            // parts and gives a two-slot array.
            child.values = new float[parts.Length - 1];
            for (int i = 1; i < parts.Length; i++)
            {
                child.values[i - 1] = CsvDispose.StringToFloat(parts[i], 0);
            }
            list.Add(child);
        }
        return list.ToArray();
    }
}
