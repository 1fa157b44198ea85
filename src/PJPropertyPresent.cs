/*
 * Show reads the part's Promote entries through PjPropertyAnalysis.Get, looks each id up in the
 * PeiJianProperty table and writes one line per property into lbProperties. Awake falls back to
 * the UILabel on this object when none is assigned, and OnDisable empties the text so a hidden
 * panel keeps no old lines.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// Lists the properties of a part in a label, one line each ("intro +value").
/// </summary>
public class PJPropertyPresent : MonoBehaviour
{
    public UILabel lbProperties;

    public void Awake()
    {
        if (lbProperties == null)
        {
            lbProperties = GetComponent<UILabel>();
        }
    }

    public void Show(int pPJId)
    {
        var table = CsvTable<PeiJianProperty>.GetTable();
        StringBuilder sb = new StringBuilder();
        PJChildProperty[] properties = PjPropertyAnalysis.Get(pPJId);
        for (int i = 0; i < properties.Length; i++)
        {
            PeiJianProperty row;
            if (!table.TryGetValue(properties[i].pID, out row))
            {
                continue;
            }
            // Only the first value is shown. Rule 1 prints a plus sign and any other Rule a minus,
            // so Intro "Speed", Rule 2 and value 5 give "Speed-5".
            float value = properties[i].values[0];
            string text = row.IsPercent ? UIGlobal.ToPercent(value) : value.ToString();
            sb.AppendLine(string.Format("{0}{1}{2}", row.Intro, row.Rule == 1 ? "+" : "-", text));
        }
        lbProperties.text = sb.ToString();
    }

    public void OnDisable()
    {
        if (lbProperties != null)
        {
            lbProperties.text = string.Empty;
        }
    }
}
