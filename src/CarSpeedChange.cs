/*
 * Maps a real speed to a displayed speed with a piecewise-linear curve read from
 * Config.SpeedSection in the form "band width;ratio,ratio,...".
 */
using UnityEngine;
using System.Globalization;

public class CarSpeedChange : ManagerBase
{

    public static readonly CarSpeedChange Instance = new CarSpeedChange();

    private float m_SectionLen;

    private float[] m_SectionBLs;

    /// <summary>
    /// Must run before ChangeSpeed. A string that does not split into exactly two parts logs an
    /// error and leaves both fields unset.
    /// </summary>
    public override void Init()
    {
        string[] t_StringSplits = Config.SpeedSection.Split(';');
        if (t_StringSplits.Length != 2)
        {
            ToolLog.LogError(LogUser.All, "速度区间间隔和比例出错.");
            return;
        }

        float.TryParse(t_StringSplits[0], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out m_SectionLen);
        m_SectionBLs = CsvDispose.StringToFloats(t_StringSplits[1], ',');
    }

    /// <summary>
    /// Each band of width m_SectionLen is scaled by its own ratio, and the last ratio covers all
    /// the remainder. With width 10 and ratios 1, 0.5, 0.2, speed 25 gives 10 + 5 + 1 = 16. An
    /// empty ratio list returns 0.
    /// </summary>
    public static float ChangeSpeed(float pSpeed)
    {
        float t_ReadSpeed = 0;

        for (int i = 0; i < Instance.m_SectionBLs.Length; ++i)
        {
            if (pSpeed <= Instance.m_SectionLen || i == Instance.m_SectionBLs.Length - 1)
            {
                t_ReadSpeed += pSpeed * Instance.m_SectionBLs[i];
                break;
            }
            pSpeed -= Instance.m_SectionLen;
            t_ReadSpeed += Instance.m_SectionLen * Instance.m_SectionBLs[i];
        }
        return t_ReadSpeed;
    }

}
