/*
 * Tracks a loading bar as two parts: m_Progress holds committed progress and m_NewProgress the
 * partial share of the current step. RestartProgress must run first, because AddProgress and
 * FullProgress do nothing while no load is in progress. Every change goes through RefleshProgress,
 * which pushes the clamped sum to UIChange.loading.
 */
using UnityEngine;

/// <summary>
/// 加载进度条相关
/// </summary>
public class LoadProgress
{
    static float m_Progress = 0f;
    static float m_NewProgress = 0f;
    static float m_CurProgress = 0f;
    static bool m_InProgress;

    UILoading loading;
    UIStart start;
    /// <summary>
    /// 重新开始加载
    /// </summary>
    public static void RestartProgress()
    {
        m_Progress = 0;
        m_NewProgress = 0;
        m_InProgress = true;
        RefleshProgress();
    }

    /// <summary>
    /// 加载进度条补满
    /// </summary>
    public static void FullProgress()
    {
        if (!m_InProgress)
        {
            return;
        }
        m_Progress = 1;
        m_NewProgress = 0;
        RefleshProgress();
    }

    /// <summary>
    /// 增加进度
    /// </summary>
    /// <param name="pProgress">进度</param>
    /// <param name="pFitLimit">该进度比重</param>
    public static void AddProgress(float pProgress, float pFitLimit)
    {
        if (!m_InProgress)
        {
            return;
        }
        // A value below 1 only replaces the pending share, so 0.5 with weight 0.4 shows 0.2 extra.
        // A value of 1 or more commits pProgress*pFitLimit to m_Progress and clears the pending
        // share.
        if (pProgress < 1)
        {
            m_NewProgress = pProgress * pFitLimit;
        }
        else
        {
            m_NewProgress = 0;
            m_Progress += pProgress * pFitLimit;
        }
        RefleshProgress();
    }

    private static void RefleshProgress()
    {
        // Reaching 1 ends the session, and later calls are ignored until RestartProgress.
        if (m_Progress >= 1)
        {
            m_InProgress = false;
        }
        m_CurProgress = m_Progress + m_NewProgress;
        m_CurProgress = Mathf.Clamp01(m_CurProgress);
        if (UIChange.loading != null)
        {
         UIChange.loading.percent = m_CurProgress;
        }

    }
}
