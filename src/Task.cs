using UnityEngine;
using System.Collections;

/// <summary>
/// A coroutine that can be paused, unpaused and stopped from outside. It runs through a coroutine
/// on a hidden "TaskManager" object, so it does not depend on the caller staying active; what the
/// wrapped enumerator yields (WaitForSeconds, WWW, ...) passes through to the coroutine.
/// </summary>
public class Task
{
    private class TaskRunner : MonoBehaviour
    {
    }

    private static TaskRunner s_Runner;

    private IEnumerator m_Coroutine;
    private bool m_Running;
    private bool m_Paused;

    public bool Running
    {
        get { return m_Running; }
    }

    /// <summary>
    /// With autoStart the enumerator starts running at once.
    /// </summary>
    public Task(IEnumerator pCoroutine, bool autoStart = true)
    {
        m_Coroutine = pCoroutine;
        if (autoStart)
        {
            if (s_Runner == null)
            {
                GameObject go = new GameObject("TaskManager");
                go.hideFlags = HideFlags.HideInHierarchy;
                Object.DontDestroyOnLoad(go);
                s_Runner = go.AddComponent<TaskRunner>();
            }
            m_Running = true;
            s_Runner.StartCoroutine(CallWrapper());
        }
    }

    /// <summary>
    /// Ends the task at its next step; the wrapped enumerator is not resumed again.
    /// </summary>
    public void Stop()
    {
        m_Running = false;
    }

    public void Pause()
    {
        m_Paused = true;
    }

    public void Unpause()
    {
        m_Paused = false;
    }

    private IEnumerator CallWrapper()
    {
        while (m_Running)
        {
            if (m_Paused)
            {
                yield return null;
            }
            else if (m_Coroutine != null && m_Coroutine.MoveNext())
            {
                yield return m_Coroutine.Current;
            }
            else
            {
                m_Running = false;
            }
        }
    }
}
