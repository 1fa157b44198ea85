/*
 * Static entry point that keeps the most recently started ShootTimer, forwards time cuts to it and
 * reports each cut through UIGame.damage.
 */
using UnityEngine;

public class ShootTimerManager
{
    public static ShootTimer m_sTimer;
    public static void StartTiming(float pTime, TimerEndHandle pHandle, params object[] pArgs)
    {
        // Each call makes a new timer object and overwrites m_sTimer; an earlier timer keeps
        // running but no longer receives cuts.
        GameObject obj = new GameObject();
        m_sTimer = obj.AddComponent<ShootTimer>();
        m_sTimer.StartTimer(pTime, pHandle, pArgs);
    }

    public static void ReduceTime(int time)
    {
        // Unity's bool test on a component is false once it is destroyed, so cuts after the
        // countdown ends are ignored.
        if(m_sTimer)
        {
            m_sTimer.ReduceTime(time);
			UIGame _uiGame = UIManager.GetUI<UIGame>(true);
            _uiGame.damage = time;
        }
    }
}
