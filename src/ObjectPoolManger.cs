/*
 * Pools inactive GameObjects by an integer type id. For each id, m_totalObjDict maps a per-id
 * index to its object, m_availableIndex lists the indexes of idle objects, and
 * m_startCapacityIndex holds the last index handed out. The usual cycle is StoreObj to add
 * objects, then IsAvailable before PickObj, which activates an object and returns its index, then
 * RecyleObj with that index to put it back. AutoRelease destroys part of the idle objects, while
 * Release and Releae drop the bookkeeping without destroying objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPoolManger
{
    static ObjectPoolManger singleton;

    Dictionary<int, Dictionary<int, GameObject>> m_totalObjDict;//不同类型对象池对应不同的索引字典(Int.值一致的才会共享池)
    Dictionary<int, List<int>> m_availableIndex;//可用的索引
    Dictionary<int, int> m_startCapacityIndex;//起始的索引容量.(池的大小,非物体数量)
    GameObject m_ObjPool;//对象池的容器

    private ObjectPoolManger()
    {
        m_totalObjDict = new Dictionary<int, Dictionary<int, GameObject>>();
        m_availableIndex = new Dictionary<int, List<int>>();
        m_startCapacityIndex = new Dictionary<int, int>();

        // The container is created along with the pool, so the first GetInstance call adds it to
        // the scene.
        m_ObjPool = new GameObject();
        m_ObjPool.name = "ObjectPool";
        
    }

    public static ObjectPoolManger GetInstance()
    {
        if (singleton == null)
        {
            singleton = new ObjectPoolManger();
        }

        return singleton;
    }

    public void StoreObj(int id, GameObject obj)
    {
        if (m_totalObjDict.ContainsKey(id))
        {
            // Indexes grow by one per store: the first object for an id gets 0, later ones 1, 2
            // and so on, and indexes freed by AutoRelease are not handed out again.
            m_startCapacityIndex[id]++;

            int index = m_startCapacityIndex[id];

            m_totalObjDict[id].Add(index, obj);
            m_totalObjDict[id][index].SetActive(false);
            m_availableIndex[id].Add(index);
        }
        else
        {
            m_startCapacityIndex.Add(id, 0);

            Dictionary<int, GameObject> dict = new Dictionary<int, GameObject>();
            m_totalObjDict.Add(id, dict);
            m_totalObjDict[id].Add(m_startCapacityIndex[id], obj);
            m_totalObjDict[id][0].SetActive(false);

            List<int> indexList = new List<int>();
            m_availableIndex.Add(id, indexList);
            m_availableIndex[id].Add(0);
        }
    }

    public void RecyleObj(int id, int index, Transform parent = null)
    {
        // The index must come from PickObj; recycling it twice would list it twice as available.
        m_totalObjDict[id][index].SetActive(false);
        m_totalObjDict[id][index].transform.parent = parent;
        m_totalObjDict[id][index].transform.localPosition = Vector3.zero;

        m_availableIndex[id].Add(index);
    }

    public KeyValuePair<int, GameObject> PickObj(int id)
    {
        // Requires IsAvailable(id) to be true; an unknown id or an empty list throws here.
        int index = m_availableIndex[id][0];
        // Idle indexes are taken from the front of the list, so the index listed longest goes
        // first.
        m_availableIndex[id].Remove(index);

        if (m_totalObjDict[id][index] == null)
        {
            Debug.Log("PickObj Id:" + id + "     Index:" + index);
        }

        m_totalObjDict[id][index].SetActive(true);

        return new KeyValuePair<int, GameObject>(index, m_totalObjDict[id][index]);
    }

    public bool IsAvailable(int id)
    {
        bool isAvailable = false;

        if (!m_availableIndex.ContainsKey(id))
        {
            isAvailable = false;
        }
        else if (m_availableIndex[id].Count == 0)
        {
            isAvailable = false;
        }
        else
        {
            isAvailable = true;
        }

        return isAvailable;

    }


    /// <summary>
    /// 销毁对象池
    /// </summary>
    public void Release()
    {
        // Objects are not destroyed here and stay in the scene; new stores for any id start again
        // at index 0.
        m_totalObjDict.Clear();
        m_availableIndex.Clear();
        m_startCapacityIndex.Clear();
    }

    public void Releae(int id)
    {
        m_totalObjDict.Remove(id);
        m_availableIndex.Remove(id);
        m_startCapacityIndex.Remove(id);
    }

    //自动销毁
    public void AutoRelease(int id)
    {
        if (!m_availableIndex.ContainsKey(id))
        {
            return;
        }
        // Keeps half of the idle objects, rounded down, and takes from the front: with 5 idle, 3
        // are destroyed and 2 remain; with 1 idle, it is destroyed. Picked objects are untouched.
        int releaseNum = m_availableIndex[id].Count / 2;
        int tmpIndex = 0;
        while (releaseNum!=m_availableIndex[id].Count)
        {
            tmpIndex = m_availableIndex[id][0];
            Object.Destroy(m_totalObjDict[id][tmpIndex]);
            m_totalObjDict[id].Remove(tmpIndex);
            m_availableIndex[id].Remove(tmpIndex);
            
        }
    }
}
