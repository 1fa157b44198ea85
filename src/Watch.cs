/*
 * A single, lazily created Stopwatch for interval timing. ReStartWatch resets and starts it.
 * StopWatch returns the milliseconds since the last restart and restarts at once, so consecutive
 * calls measure consecutive intervals.
 */
using UnityEngine;
using System.Diagnostics;

public class Watch
{
    private static Watch m_Instance;
    private Stopwatch m_SW;
    
    private Watch()
    {
        m_SW = new Stopwatch();
    }
    
    private static Watch GetInstance() {
        if (m_Instance == null) {
            m_Instance = new Watch();
        }
        return m_Instance;
    }
    
    public static void ReStartWatch() {
        GetInstance().m_SW.Reset();
        GetInstance().m_SW.Start();
    }
    
    public static long StopWatch() {
        GetInstance().m_SW.Stop();
        long nWatchTime = GetInstance().m_SW.ElapsedMilliseconds;
        ReStartWatch();
        return nWatchTime;
    }
}
