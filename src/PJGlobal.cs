using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Part grades: colors lists the PeiJian.Color values of the table from lowest to highest, and each
/// grade has the colour its name and border are drawn in.
/// </summary>
public class PJGlobal
{
    /// <summary>
    /// A grade and the colour it is drawn in.
    /// </summary>
    public class PJColor
    {
        public int id;
        public Color value;
    }

    private static PJGlobal mInstance;

    public static PJGlobal instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new PJGlobal();
            }
            return mInstance;
        }
    }

    // White, green, blue, purple, orange: grade 1 upwards.
    private static readonly Color[] GradeColors =
    {
        Color.white,
        new Color(0.2f, 0.9f, 0.2f),
        new Color(0.2f, 0.6f, 1f),
        new Color(0.8f, 0.3f, 1f),
        new Color(1f, 0.6f, 0.1f),
    };

    public int[] colors;

    private PJGlobal()
    {
        List<int> list = new List<int>();
        foreach (var kv in CsvTable<PeiJian>.GetTable())
        {
            if (!list.Contains(kv.Value.Color))
            {
                list.Add(kv.Value.Color);
            }
        }
        list.Sort();
        colors = list.ToArray();
    }

    public PJColor GetColor(int pColor)
    {
        PJColor c = new PJColor();
        c.id = pColor;
        c.value = GradeColors[Mathf.Clamp(pColor - 1, 0, GradeColors.Length - 1)];
        return c;
    }

    /// <summary>
    /// The grade after pColor, or pColor itself when it is the top one.
    /// </summary>
    public int GetNext(int pColor)
    {
        int index = System.Array.IndexOf(colors, pColor);
        if (index < 0 || index + 1 >= colors.Length)
        {
            return pColor;
        }
        return colors[index + 1];
    }
}
