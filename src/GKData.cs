/*
 * Persisted level progress. GKData keeps a first-enter flag, a failure counter and one GKSaveData
 * per level, keyed by the level id as a string. Flags are stored as ints and exposed as bools
 * through paired getters and setters, where any nonzero value reads as true. GetSaveData creates,
 * initialises and stores an entry the first time a level id is requested, so the returned object
 * is the one held in the saved dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class GKSaveData
{
    public int a;
    public float m;
    public GKRewardLevel g;
    public int h;
    public int c;
    public List<int> r;
    /// <summary>
    /// Starts at 1, so a new entry can still claim its first-clear reward; Reward.DoReward clears
    /// it after paying.
    /// </summary>
    public int b = 1;

    public GKSaveData()
    {
    }

    /// <summary>
    /// 获得激活状态
    /// </summary>
    public bool GetActive()
    {
        return a != 0;
    }

    public void SetActive(bool pActive)
    {
        a = pActive ? 1 : 0;
    }

    public float GetMaxGrade()
    {
        return m;
    }

    public void SetMaxGrade(float pMaxGrade)
    {
        m = pMaxGrade;
    }

    public GKRewardLevel GetGKRLevel()
    {
        return g;
    }

    public void SetGKRLevel(GKRewardLevel pGKRewardLevel)
    {
        g = pGKRewardLevel;
    }

    public bool GetHen()
    {
        return h != 0;
    }

    public void SetHen(bool pHen)
    {
        h = pHen ? 1 : 0;
    }

    public int GetCurGoldeRCount()
    {
        return c;
    }

    public List<int> GetHasRewardProp()
    {
        return r;
    }

    public void SetHasRewardProp(List<int> pHasRewardProp)
    {
        r = pHasRewardProp;
    }

    public bool GetCanGetReward()
    {
        return b != 0;
    }

    public void SetCanGetReward(bool pCanReward)
    {
        b = pCanReward ? 1 : 0;
    }

    /// <summary>
    /// Sets the level to notPass and the prop list to empty; the other fields keep their defaults.
    /// </summary>
    public void Init()
    {
        SetGKRLevel(GKRewardLevel.notPass);
        SetHasRewardProp(new List<int>());

    }
}

public class GKData : SaveBase
{
    public int f;
    public int c = 0;
    public Dictionary<string, GKSaveData> g;

    public GKData()
    {
    }

    public bool GetFirstEnter()
    {
        return f != 0;
    }

    public void SetFirstEnter(bool pIsFirstEnter)
    {
        f = pIsFirstEnter ? 1 : 0;
    }

    public int GetGKFailCount()
    {
        return c;
    }

    public void AddGKFailCount()
    {
        c++;
    }

    private Dictionary<string, GKSaveData> gkDict
    {
        get
        {
            return g;
        }
        set
        {
            g = value;
        }
    }

    /// <summary>
    /// Replaces any existing dictionary, dropping every per-level entry.
    /// </summary>
    public override void Init()
    {
        SetFirstEnter(true);
        gkDict = new Dictionary<string, GKSaveData>();
    }

    /// <summary>
    /// 获取GK数据
    /// </summary>
    public GKSaveData GetSaveData(int pGKId)
    {
        string pKey = pGKId.ToString();
        GKSaveData pGKSaveData = null;
        // g must already be set, by Init or by loaded data; e.g. level id 12 is stored under the
        // key "12".
        if (!gkDict.TryGetValue(pKey,out pGKSaveData))
        {
            pGKSaveData = new GKSaveData();
            pGKSaveData.Init();
            gkDict.Add(pKey, pGKSaveData);
        }
        return pGKSaveData;
    }
}
