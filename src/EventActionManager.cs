/*
 * Lazily created singleton that stores EventAction objects by id. AddEventAction throws on a
 * duplicate id, so callers check isExistEventAction first. GetEventAction throws
 * KeyNotFoundException for an id that was never added.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventActionManager
{
    static EventActionManager m_sInstance = null;

    Dictionary<int, EventAction> m_mapEvent = new Dictionary<int, EventAction>();

    public static EventActionManager Instnace
    {
        get
        {
            if (m_sInstance == null)
            {
                m_sInstance = new EventActionManager();
            }

            return m_sInstance;
        }
    }

    public void AddEventAction(int id, EventAction eventAction)
    {
        m_mapEvent.Add(id, eventAction);
    }

    public bool isExistEventAction(int id)
    {
        return m_mapEvent.ContainsKey(id);
    }

    public EventAction GetEventAction(int id)
    {
        return m_mapEvent[id];
    }
}
