/*
 * Keeps one shared pool of GameObjects keyed by sequential integer indices, handing objects out
 * and taking them back. Init must run before StoreObj or PickObj, because it creates the list and
 * the dictionary. StoreObj gives each new object the next index and marks that index free. PickObj
 * takes the first free index and activates its object. RecyleObj deactivates an object and frees
 * its index again. The capacity only limits which indices can be handed out, and it grows once it
 * is reached.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool
{
    private static ObjectPool m_singleton;

    private int m_initialCapacity;
    private int m_startCapacityIndex;
    /// <summary>
    /// Indices whose objects can be picked now; an index is added on store and on recycle, and
    /// removed on pick.
    /// </summary>
    private List<int> m_avaliableIndex;
    private Dictionary<int, GameObject> m_totalObjList;

    public ObjectPool()
    {

    }

    public void Init(int len)
    {
        m_initialCapacity = len;
        m_avaliableIndex = new List<int>(m_initialCapacity);
        m_totalObjList = new Dictionary<int, GameObject>(m_initialCapacity);
    }

    public static ObjectPool GetInstance()
    {
        if (m_singleton == null)
        {
            m_singleton = new ObjectPool();
        }
        return m_singleton;
    }

    public void StoreObj(GameObject o)
    {
        if (m_startCapacityIndex < m_initialCapacity)
        {
            // If the next index is already in the dictionary, the object is dropped without being
            // stored.
            if (m_totalObjList.ContainsKey(m_startCapacityIndex) == true)
            {
                return;
            }
            m_avaliableIndex.Add(m_startCapacityIndex);
            m_totalObjList.Add(m_startCapacityIndex, o);
            m_startCapacityIndex++;
        }
        else
        {
            // Grows the capacity by the number already stored (at least one), e.g. 4 becomes 8, then
            // the store is retried.
            m_initialCapacity = m_initialCapacity + Mathf.Max(m_startCapacityIndex, 1);
            StoreObj(o);
        }
    }

    public KeyValuePair<int, GameObject> PickObj()
    {
        // Throws ArgumentOutOfRangeException when no index is free; GetAvaliableLen reports how
        // many are free.
        int index = m_avaliableIndex[0];
        m_avaliableIndex.Remove(index);
        m_totalObjList[index].SetActive(true);
        return new KeyValuePair<int, GameObject>(index, m_totalObjList[index]);
    }

    public void RecyleObj(int id)
    {
        // An id that was never stored throws KeyNotFoundException here, before the list is
        // touched.
        m_totalObjList[id].SetActive(false);
        m_avaliableIndex.Add(id);
    }

    public int GetAvaliableLen()
    {
        return m_avaliableIndex.Count;
    }
}
