/*
 * Parses unlock conditions and answers whether an id is unlocked. UnlockSearch.LoadLock turns a
 * "type:condition" text into the LockBase subclass for that type number and keeps it for the id
 * while it is still locked, and ids with no stored lock count as unlocked. Each LockBase parses
 * its condition through Analysis in the base constructor, then reports IsUnlock and a tip from
 * GetInfo. Check drops locks that have become unlocked and raises justUnlock for each of them.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public abstract class LockBase
{
    public LockBase() { ; }
    public LockBase(string condition)
    {
        // Analysis runs from the base constructor, before the subclass constructor body; its
        // result is ignored, so bad data only leaves fields at their defaults.
        Analysis(condition);
    }

    protected abstract bool Analysis(string condition);
    public abstract bool IsUnlock();
    public abstract string GetInfo();
}

public struct GKPos
{

    public int chapterSeq;
    public int gkSeq;

    public void Set(int chapter, int gk)
    {
        chapterSeq = chapter;
        gkSeq = gk;
    }
}

public class UnlockByGK : LockBase
{
    public int chapter;
    public int level;

    public UnlockByGK(string condition)
        : base(condition)
    {

    }

    public override bool IsUnlock()
    {
        return IsPassed(LevelGlobal.lastestGKPos);
    }

    bool IsPassed(GKPos pos)
    {
        if (pos.chapterSeq > chapter)
            return true;

        // E.g. chapter 2, level 1: a latest position of (2,2) or (3,0) is passed, while (2,1) is
        // not.
        return pos.chapterSeq >= chapter && pos.gkSeq > level;
    }

    protected  override bool Analysis(string condition)
    {
        // Accepts an ASCII or full-width comma; the condition needs at least two parts, chapter
        // then level.
        string[] infos = condition.Split(new char[] { '，', ',' });
        bool valid = true;
        valid &= int.TryParse(infos[0], out chapter);
        valid &= int.TryParse(infos[1], out level);
        if (!valid)
        {
            Debug.LogError(string.Format("解锁数据：{0} 有误！", condition));
        }
        return valid;
    }

    public override string GetInfo()
    {
        return string.Format("完成闯关模式{0}-{1}后解锁", chapter, level);
    }
}

public class UnlockByZhanLi : LockBase
{
    int value;
    public UnlockByZhanLi(string condition)
        : base(condition)
    {

    }

    protected override bool Analysis(string condition)
    {
        bool valid = true;
        valid &= int.TryParse(condition, out value);
        return valid;
    }

    public override bool IsUnlock()
    {
        // Never reports unlocked; value only feeds the tip text.
        return false;
    }

    public override string GetInfo()
    {
        return string.Format("战力达到{0}后解锁", value);
    }
}

public class LockWithTips : LockBase
{
    int id;
    string condition;
    public LockWithTips(string condition)
        : base(condition)
    {
    }

    protected override bool Analysis(string condition)
    {
        id = 0;
        // The condition is a MulLan text id, and one that does not parse leaves 0.
        int.TryParse(condition, out id);
        return true;
    }

    public override bool IsUnlock()
    {
        return false;
    }

    public override string GetInfo()
    {
        return MulLan.GetText(id);
    }
}

public class LockWithJump : LockBase
{
    string ui;
    public LockWithJump(string condition)
        : base(condition)
    {
    }

    protected override bool Analysis(string condition)
    {
        int id;
        bool valid = true;
        valid &= int.TryParse(condition, out id);
        // The condition is a StoryUI row id whose UI name is kept for GetInfo.
        StoryUI row = CsvTable<StoryUI>.GetRow(id);
        valid &= row != null;
        if (valid)
        {
            ui = row.UI;
        }
        return valid;
    }

    public override bool IsUnlock()
    {
        return false;
    }


    public override string GetInfo()
    {
        // Instead of giving a tip, this switches to the stored UI and returns an empty string.
        if (!string.IsNullOrEmpty(ui))
        {
            UIChange.instance.ChangeTo(ui);
        }
        return string.Empty;
    }
}

public class UnlockSearch
{
    const char MaoHao = ':';

    Dictionary<int, LockBase> locks;
    BetterList<int> removes;

    public event Action<int> justUnlock;

    public LockBase this[int id]
    {
        get
        {
            LockBase value;
            // Returns null for an id with no stored lock.
            locks.TryGetValue(id, out value);
            return value;
        }
    }

    public UnlockSearch()
    {
        locks = new Dictionary<int, LockBase>();
    }

    public void Load(int id,string[] infos)
    {
        foreach (string info in infos)
        {
            LoadLock(id, info);
        }
    }

    public void LoadLock(int id, string info)
    {
        if (string.IsNullOrEmpty(info))
        {
            return;
        }
        // Both ':' and '*' separate type from condition; e.g. "2:1,2" gives type 2 and condition
        // "1,2", and any further pieces are ignored. A type that does not parse becomes 0.
        string[] infos = info.Split(new char[] {MaoHao, '*' });
        int idx;
        int.TryParse(infos[0], out idx);
        UnlockType type = (UnlockType)idx;
        string condition = infos[1];

        LockBase lb = null;
        // Type numbers with no case leave lb null, so nothing is stored.
        switch (type)
        {
            case UnlockType.ByGK:
                lb = new UnlockByGK(condition);
                break;
            case UnlockType.ByZhanLi:
                lb = new UnlockByZhanLi(condition);
                break;
            case UnlockType.LockTips:
                lb = new LockWithTips(condition);
                break;
            case UnlockType.LockJump:
                lb = new LockWithJump(condition);
                break;
        }

        // Only the first still-locked condition is kept for an ID.
        if (lb != null && !lb.IsUnlock() && !locks.ContainsKey(id))
        {
            locks.Add(id, lb);
        }
        
    }

    /// <summary>
    /// id对应unlockgirl.csv 的id,没有解锁信息的返回true
    /// 自己根据它的Bool值进行业务逻辑
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool IsUnlock(int id)
    {
        if (locks.ContainsKey(id))
        {
            bool value = locks[id].IsUnlock();
            return value;
        }
        return true;
    }

	public string GetUnlockInfo(int id)
	{
		if (locks.ContainsKey(id))
		{
			string ss = locks[id].GetInfo();
			return ss;
		}
		Debug.Log("没有该女郎解锁信息");
		// Null when the id has no stored lock.
		return null;
	}

    public void Check()
    {
        if (removes == null)
        {
            removes = new BetterList<int>();
        }

        foreach (var kvp in locks)
        {
            if (kvp.Value.IsUnlock())
            {
                // Keys are collected and removed after the loop, because removing from a
                // Dictionary while enumerating it throws.
                removes.Add(kvp.Key);
                if (justUnlock != null)
                {
                    // Listeners run while the lock is still stored.
                    justUnlock(kvp.Key);
                }
            }
        }

        for (int i = 0; i < removes.size; i++)
        {
            locks.Remove(removes[i]);
        }
    }


}
