/*
 * Counts a buff's lifetime in whole seconds with a coroutine, raising BuffStart at the start and
 * BuffEnd when the count reaches zero. With a time of 3, there are three one-second waits before
 * BuffEnd. With zero or less, BuffEnd fires at once inside BuffStart.
 */
using UnityEngine;
using System.Collections;

public class CBuff : MonoBehaviour
{
    int m_iId;
    int m_iTime;

    public void BuffStart(int id, int time)
    {
        m_iId = id;
        m_iTime = time;

        EventManager.TriggerEvent(EventKey.BuffStart, false, null);

        // Starting by string name needs the name to match the Timer method exactly.
        StartCoroutine("Timer", time);
    }

    public void BuffEnd()
    {
        EventManager.TriggerEvent(EventKey.BuffEnd);
    }

    IEnumerator Timer(int time)
    {
        while(m_iTime > 0)
        {
            yield return new WaitForSeconds(1f);
            time--;
            m_iTime = time;
        }

        BuffEnd();
    }
}
