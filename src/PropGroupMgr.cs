/*
 * Groups spawned props under one parent object per section so they can be released section by
 * section. The outer dictionary holds key 0 for the single recycle group and keys 1 and 2 for the
 * normal and the special track, whose groups are keyed by counters starting at 1. CreateGroup adds
 * a group under PropBirthMgr's active root, GetCurrentGroup returns the newest one, and Recycle
 * removes the oldest normal-track group in creation order, recycling its props and destroying it.
 */
using System.Collections.Generic;
using UnityEngine;

public class PropGroupMgr
{
    /// <summary>
    /// 注册管理 Root-组-Prop 字典
    /// 0 回收组 1 普通赛道 2 特效赛道
    /// </summary>
    private Dictionary<int, Dictionary<int, Transform>> m_tPropGroup;

    /// <summary>
    /// 道具组物体下标（0主赛道 1特效赛道）
    /// </summary>
    private int[] m_iGroupIndex;

    /// <summary>
    /// 回收组下标Key
    /// </summary>
    private int[] m_iRecycleInex;

    private GameObject m_RecycleRoot;

    /// <summary>
    /// 道道发刷新管理器持有的根对象 单例
    /// </summary>
    private static PropGroupMgr m_sInstance;

    public static PropGroupMgr Instance
    {
        get
        {
            if (m_sInstance == null)
            {
                m_sInstance = new PropGroupMgr();
            }
            return m_sInstance;
        }
    }
    /// <summary>
    /// This must run before CreateGroup, GetCurrentGroup or Recycle, which index these dictionaries
    /// directly; the counters for both tracks restart at 1.
    /// </summary>
    public void Initialize()
    {
        // 初始化 变量
        m_tPropGroup = new Dictionary<int, Dictionary<int, Transform>>
        {
            {0,new Dictionary<int, Transform>()},
            {1,new Dictionary<int, Transform>()},
            {2,new Dictionary<int, Transform>()}
        };

        m_iGroupIndex = new int[] { 1, 1 };
        m_iRecycleInex = new int[] { 1, 1 };

        CreateRecycleGroup();
    }

    /// <summary>
    /// 获取指定组
    /// </summary>
    /// <param name="groupId"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    public Transform GetGroup(int groupId, int id)
    {
        if (m_tPropGroup.ContainsKey(groupId))
        {
            if (m_tPropGroup[groupId].ContainsKey(id))
            {
                return m_tPropGroup[groupId][id];
            }
            else
            {
                Debug.LogError("Group_" + m_iGroupIndex + "is not Exist");
                return null;
                
            }
        }
        else
        {
            Debug.LogError("Group_" + m_iGroupIndex + "is not Exist");
            return null;
        }
    }

    public Transform GetCurrentGroup()
    {
        if (!SectionMgr.inSpecial)
        {
            // This returns the most recently created group of the active track: after groups 1, 2
            // and 3 the counter is 4 and group 3 is returned. Before any CreateGroup call, key 0
            // is missing and the indexer throws KeyNotFoundException.
            return m_tPropGroup[1][m_iGroupIndex[0] - 1];
        }

        return m_tPropGroup[2][m_iGroupIndex[1] - 1];
    }

    /// <summary>
    /// 获取回收组
    /// </summary>
    /// <returns>回收组</returns>
    public Transform GetRecycleGroup()
    {
        return m_tPropGroup[0][0];
    }

    /// <summary>
    /// 创建 组
    /// </summary>
    public void CreateGroup()
    {
        // Each call makes an empty parent object named after the counter under PropBirthMgr's
        // active root, registers it and increments the counter; the counter advances only when a
        // group is added.
        if (!SectionMgr.inSpecial)
        {
            if (!m_tPropGroup[1].ContainsKey(m_iGroupIndex[0]))
            {
                // 创建组
                GameObject go = new GameObject("Group_" + m_iGroupIndex[0]);

                // 设置父物体
                go.transform.parent = PropBirthMgr.Instance.Root.transform;
                m_tPropGroup[1].Add(m_iGroupIndex[0], go.transform);
                m_iGroupIndex[0]++;
            }
            else
            {
                Debug.LogError("Group_" + m_iGroupIndex + "is Exist");
            }
        }
        else
        {
            if (!m_tPropGroup[2].ContainsKey(m_iGroupIndex[1]))
            {
                // 创建组
                GameObject go = new GameObject("Group_" +m_iGroupIndex[1]);

                // 设置父物体
                go.transform.parent = PropBirthMgr.Instance.Root.transform;
                m_tPropGroup[2].Add(m_iGroupIndex[1], go.transform);
                m_iGroupIndex[1]++;
            }
            else
            {
                Debug.LogError("Group_" + m_iGroupIndex + "is Exist");
            }
        }

        
    }

    /// <summary>
    /// 创建回收组
    /// </summary>
    private void CreateRecycleGroup()
    {
        m_RecycleRoot = new GameObject("Group_Recycle");
        // The recycle group is parented under the manager object rather than under either root, so
        // it stays active when the roots are hidden.
        m_RecycleRoot.transform.parent = PropBirthMgr.Instance.gameObject.transform;
        m_tPropGroup[0].Add(0, m_RecycleRoot.transform);
    }

    /// <summary>
    /// 回收组
    /// </summary>
    public void Recycle()
    {
        Dictionary<int,Transform> tDictionary=new Dictionary<int, Transform>();
        int index = 0;
        // Only the normal track is recycled; in special mode this returns without touching any
        // group.
        if (!SectionMgr.inSpecial)
        {
            tDictionary = m_tPropGroup[1];
            index = 0;
            
        }
        else
        {
            return;
        }
        // Groups are recycled oldest first, with the recycle counter trailing the creation
        // counter. When the counter's group does not exist yet, nothing happens and the counter is
        // not advanced.
        if (!tDictionary.ContainsKey(m_iRecycleInex[index]))
        {
            return;
        }
        Transform trans = tDictionary[m_iRecycleInex[index]];
        tDictionary.Remove(m_iRecycleInex[index]);
        
        // Every descendant, including the group itself, is checked for the three pooled
        // behaviours, and each one found is recycled before the group object is destroyed.
        Transform[] childs = trans.GetComponentsInChildren<Transform>();
        foreach (Transform tChild in childs)
        {
            NormalPropBehaviour data = tChild.GetComponent<NormalPropBehaviour>();
            if (data)
            {
                data.Recycle();
            }
            CoinBehavior coin = tChild.GetComponent<CoinBehavior>();
            if (coin)
            {
                coin.Recycle();
            }
            RandomBoxBehaviour rb = tChild.GetComponent<RandomBoxBehaviour>();
            if (rb)
            {
                rb.Recycle();
            }
        }

        // 销毁
        Object.DestroyObject(trans.gameObject);
        // 记录 下一次回收
        m_iRecycleInex[index]++;
    }
    /// <summary>
    /// 清空
    /// </summary>
    public void Clear()
    {
        // This destroys only the recycle root; the dictionaries keep their entries until
        // Initialize replaces them.
        Object.Destroy(m_RecycleRoot);
    }

}
