/*
 * Counts down in one-second steps on its own GameObject and sets UIGame.damage to 1 at each step.
 * When the count ends it calls the handler with the stored arguments and destroys itself.
 * ShootTimerManager creates it and can shorten the remaining time through ReduceTime.
 */
using UnityEngine; 
using System.Collections;


public class ShootTimer : MonoBehaviour
{
    float m_totalTime;
    TimerEndHandle m_Handle = null;
    object[] Args;
    public void StartTimer(float pTime, TimerEndHandle pHandle, params object[] pArgs)
    {
        m_totalTime = pTime;
        m_Handle = pHandle;
        Args = pArgs;
        StartCoroutine(Bengin());
    }

    public IEnumerator Bengin()
    {
        // The check runs after each one-second wait, so a fractional time rounds up: 2.5 runs
        // three steps before ending.
        while (m_totalTime > 0)
        {
            yield return new WaitForSeconds(1f);

            UIGame _uiGame = UIManager.GetUI<UIGame>(true);
            _uiGame.damage = 1;
            m_totalTime--;
        }

        if (m_Handle != null) m_Handle(Args);
        // Clears the manager's reference, if it still points here, before destroying, so ReduceTime stops addressing it.
        if (ShootTimerManager.m_sTimer == this) ShootTimerManager.m_sTimer = null;
        Destroy(this.gameObject);
    }

    public void ReduceTime(int time)
    {
        // A cut can drive the time below zero; the loop then ends at its next check.
        m_totalTime -= time;
    }
}
