/*
 * Collects the Level rows of one chapter, orders them by Seq and answers lookups by ID or by
 * position. Callers add rows with Add and must then call Init, which sorts the list and sets the
 * map path; the indexer, GetGkIndex and GetlastActiveGK all depend on that order.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 章节数据
/// </summary>
public class MapChapter
{
    public int ID;
    List<Level> gks;

    public MapChapter(int seq)
    {
        ID = seq;
        gks = new List<Level>();
    }

    public string MapPath { get; private set; }

    public int gkCount { get { return gks.Count; } }

    public void Init()
    {
        gks.Sort((Level one,Level other)=>
        {
            // Equal Seq values never compare as 0, so rows sharing a Seq end up in no fixed order.
            return one.Seq < other.Seq ? -1 : 1;
        });

        // For chapter ID 3 this gives UINew/MapData/3.
        MapPath = string.Format("UINew/MapData/{0}", ID);
    }

    /// <summary>
    /// Conditional drops calls to this method in builds without UNITY_EDITOR. It walks the sorted
    /// rows expecting Seq to rise by one each time, so 1, 2, 4 logs an error at the third row.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    void CheckLevelContinuous()
    {
        if (gks.Count <= 0)
            return;

        int seq = gks[0].Seq;
        foreach (Level l in gks)
        {
            if (l.Seq != seq)
            {
                Debug.LogError(string.Format("在第{0}章，缺少第{1}关", seq, l.Seq));
            }
            seq++;
        }
    }

    public void Add(Level gk)
    {
        gks.Add(gk);
    }

    /// <summary>
    /// 是否开包含当前关卡
    /// </summary>
    public bool Contains(int id)
    {
        int count = gks.Count;
        for(int i=0;i<count;i++)
        {
            if (gks[i].ID == id)
                return true;
        }

        return false;
    }

    public Level this[int index]
    {
        get
        {
            // The index here is zero-based; out-of-range values log an error and return null
            // instead of throwing.
            if (index < 0 || index > gks.Count-1)
            {
                Debug.LogError(string.Format("章节{0}中不存在关卡: {1}", ID, index));
                return null;
            }
            return gks[index];
        }
    }

    /// <summary>
    /// 获取关卡索引
    /// </summary>
    public int GetGkIndex(int id)
    {
        int index = gks.FindIndex(one =>
        {
            return one.ID == id;
        });
        // FindIndex gives -1 when the ID is absent, so this returns a one-based position, or 0
        // when not found; the third row returns 3.
        return index + 1;
    }

    public int GetlastActiveGK()
    {
        // Throws on an empty chapter. Walking in Seq order, the result is the last ID before the
        // first inactive level: active, active, inactive gives the second row's ID, and it stays
        // the first row's ID even when that one is inactive.
        int gkID = gks[0].ID;
        for(int i=0;i<gks.Count;i++)
        {
            GKObject gkObj = GKManager.GetGKObject(gks[i].ID);
            if (gkObj.active == true)
                gkID = gks[i].ID;
            else
                break;
        }
        return gkID;
    }
}
