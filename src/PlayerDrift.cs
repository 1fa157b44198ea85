using UnityEngine;

/// <summary>
/// 漂移距离: measures the road the player covers while drifting, shows it on the drift status and
/// hands each finished drift to GKInfo.
/// </summary>
public class PlayerDrift
{
    private static bool m_InDrift = false;
    private static float m_StartLen;
    private static float m_LastLen;
    private static float m_CurLen;
    private static int m_DriftDistanceNow;

    /// <summary>
    /// 当前这次漂移的米数, 0 when not drifting.
    /// </summary>
    public static int DriftDistanceNow
    {
        get { return m_DriftDistanceNow; }
    }

    /// <summary>
    /// All the drift length of this run so far.
    /// </summary>
    public static float GetCurLen()
    {
        return m_CurLen;
    }

    /// <summary>
    /// Called every tick of the run: starts, measures and ends a drift from the player's state.
    /// </summary>
    public static void CheckDrift()
    {
        PlayerObject tPlayer = PlayerManager.GetPlayer();
        if (tPlayer == null || !tPlayer.inDrift)
        {
            if (m_InDrift)
            {
                SendDrift();
            }
            return;
        }
        float tLen = tPlayer.Position();
        if (!m_InDrift)
        {
            m_InDrift = true;
            m_StartLen = tLen;
            m_LastLen = tLen;
            EventManager.TriggerEvent(EventKey.ShowDriftStatus, false, true);
        }
        m_CurLen += tLen - m_LastLen;
        m_LastLen = tLen;
        m_DriftDistanceNow = (int)(tLen - m_StartLen);
    }

    /// <summary>
    /// 提交漂移: ends the current drift (if any) and counts its metres for the level.
    /// </summary>
    public static void SendDrift()
    {
        if (!m_InDrift)
        {
            return;
        }
        m_InDrift = false;
        if (m_DriftDistanceNow > 0)
        {
            GKInfo.AddDrift(m_DriftDistanceNow);
        }
        m_DriftDistanceNow = 0;
        EventManager.TriggerEvent(EventKey.ShowDriftStatus, false, false);
    }
}
