/*
 * Runs one-shot delayed callbacks. StartTiming creates a GameObject with a Timer, and the timer's
 * coroutine counts down in 0.1-second steps. It then calls the handler with the given arguments
 * and destroys its own object.
 */
using UnityEngine;

using System.Collections;
public class TimerManager
{
    /// <summary>
    /// Creates a Timer named "_Timer" that has not been started. StartTimer has to be called on it.
    /// </summary>
    public static GameObject CreateTimer()
    {
        GameObject timerObj = new GameObject();
        timerObj.name = "_Timer";

        timerObj.AddComponent<Timer>();

        return timerObj;
    }

    public static void StartTiming(float pTime, TimerEndHandle pHandle, params object[] pArgs)
    {
        GameObject timerObj = new GameObject();

        Timer timer =  timerObj.AddComponent<Timer>();
        timer.StartTimer(pTime, pHandle, pArgs);
    }
}

public class Timer : MonoBehaviour 
{

    private float m_Time;
    private TimerEndHandle m_Handle;
    private object[] Args;


    public void StartTimer(float pTime, TimerEndHandle pHandle, params object[] pArgs)
    {
        m_Time = pTime;
        m_Handle = pHandle;
        Args = pArgs;

        StartCoroutine(Bengin(m_Time, m_Handle, Args));
    }

    /// <summary>
    /// 跑完后，调用handle！
    /// </summary>
    public IEnumerator Bengin(float pTime, TimerEndHandle pHandle, object[] pArgs)
    {
        // Time is used up in 0.1-second ticks. For example, 0.25 goes to 0.15, then 0.05, then
        // -0.05, which is three waits, or about 0.3 seconds. A time of zero or less skips the loop
        // and calls the handler at once.
        while (pTime > 0f)
        {
            yield return new WaitForSeconds(0.1f);
            pTime -= 0.1f;
        }

        pHandle(pArgs);

        Destroy(gameObject);
    }

}
