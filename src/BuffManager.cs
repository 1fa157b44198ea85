/*
 * Keeps the active buff list and, for each buff id, a count of its active instances, behind a
 * lazily created singleton. UseBuff reads the Buff table row and works out the duration. It then
 * asks GetRelation how the new id relates to the active buffs, and either starts a new buff
 * through BuffFactory or starts nothing. AddBuff and RemoveBuff keep the list and the counts in
 * step. UpradeBuffInfo and StopAll rebuild the shared BuffInfo that the action classes add into.
 * The StateCheck, StateAdd and StateDel helpers treat an int as a set of 1-based bit flags.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class BuffManager
{
    int STATE_MAGNET = 1;
    int STATE_SHIELD = 2;
    int STATE_PHATOM = 3;
    int STATE_SPRINT = 4;

    static BuffManager m_sInstance = null;

    /// <summary>
    /// Active buffs in insertion order. Only AddBuff adds to it and only RemoveBuff removes from
    /// it; UseBuff never adds to it directly.
    /// </summary>
    List<BuffBase> m_mapBuff;
    /// <summary>
    /// Number of active instances per buff id. SetAddBuffDict seeds it with a zero entry for each
    /// table ID, so its indexer throws for any id outside the table.
    /// </summary>
    Dictionary<int, int> m_mapBuffAdd;
    /// <summary>
    /// Active buffs that GetRelation has marked to be replaced; UseBuff's Replayed branch ends
    /// those still in m_mapBuff.
    /// </summary>
    List<BuffBase> m_relpayList;

    /// <summary>
    /// Summed buff stats; this stays null until UpradeBuffInfo or StopAll first runs.
    /// </summary>
    BuffInfo m_cBuffInfo;


    //state
    bool m_isPhantom; 
    bool m_isMagnet;
    bool m_isShield;
    bool m_isNpcShield;

    BuffBase m_RaceShield;
    UseShield m_NpcShield;
    /// <summary>
    /// When above zero, this replaces the table duration, but only for buff id 1007.
    /// </summary>
    public static float timeSpceialBuffTime;

    private int m_iState;

    public BuffManager()
    {
        m_mapBuff = new List<BuffBase>();
        m_mapBuffAdd = new Dictionary<int, int>();
        m_relpayList = new List<BuffBase>();
        // The Buff table must already be loaded when the singleton is first built, or the count
        // map starts empty.
        SetAddBuffDict();
    }

    public static BuffManager Instnace
    {
        get
        {
            if (m_sInstance == null)
            {
                m_sInstance = new BuffManager();
            }

            return m_sInstance;
        }
    }

    /// <summary>
    /// Returns the started buff, or null when the id is not in the table or the relation starts
    /// nothing (Mutex, TimeAdd, or DataAdd at its cap).
    /// </summary>
    public BuffBase UseBuff(int id, float time = 0)
    {
        Buff buffCsv = CsvTable<Buff>.GetRow(id);
        //failed user buff,return
        if (buffCsv == null)
        {
            // Ids of zero or below return null without logging.
            if (id > 0)
            {
                Debug.LogError("buff can not exist, id:" + id);
            }

            return null;
        }

        float buffTime = 0f;
        float csvTime = CsvTable<Buff>.GetRow(id).BuffTime;
        // Example: a table time of 10, a caller time of 2 and an item spec BuffTime of 3 give 10 +
        // 2 + 3 = 15. For id 1007 with timeSpceialBuffTime 6, the total is 6 + 2 + 3 = 11.
        if (timeSpceialBuffTime > 0 && id == 1007)
        {
            csvTime = timeSpceialBuffTime;
        }
        if (ItemManager.Instance.gItemSpec != null)
        {
            buffTime = csvTime + time + ItemManager.Instance.gItemSpec.BuffTime;
        }
        else
        {
            buffTime = csvTime + time;
        }

        // GetRelation may append to m_relpayList as a side effect, and the Replayed branch below
        // reads that list.
        BuffRelation relation = GetRelation(id);

        BuffBase buff = null;
        switch (relation)
        {
            case BuffRelation.Coexist:                
                buff = BuffFactory.CreateBuff(id, buffTime);
                buff.OnBuffStart();
                break;
            // Mutex and TimeAdd start nothing, so the call returns null.
            case BuffRelation.Mutex:
                break;
            case BuffRelation.Replayed:

                foreach (BuffBase ba in m_relpayList)
                {
                    // The Contains check skips entries that have already left m_mapBuff.
                    if (m_mapBuff.Contains(ba))
                    {
                        ba.OnBuffEnd();
                    }
                }

                buff = BuffFactory.CreateBuff(id, buffTime);
                buff.OnBuffStart();

                break;
            case BuffRelation.TimeAdd:
                break;
            case BuffRelation.DataAdd:

                // A stacking buff adds another instance only while the active count is below
                // AddCount. Example: with AddCount 3 and 2 active, the FX of both existing
                // instances are destroyed and a third is created. With 3 active, nothing happens
                // and null is returned.
                if (m_mapBuffAdd[id] < CsvTable<Buff>.GetRow(id).AddCount)
                {
                    foreach (BuffBase ba in m_mapBuff)
                    {
                        if (ba.Id == id)
                        {
                            ba.DestroyFx();
                        }
                    }

                    buff = BuffFactory.CreateBuff(id, buffTime);
                    buff.OnBuffStart();
                }

                break;
        }

        return buff;
    }

    void SetAddBuffDict()
    {
        // The map is rebuilt from scratch, so a second call resets every count to zero.
        m_mapBuffAdd = new Dictionary<int, int>();
        foreach(var BuffPair in CsvTable<Buff>.GetTable())
        {
            if (!m_mapBuffAdd.ContainsKey(BuffPair.Value.ID))
            {
                m_mapBuffAdd.Add(BuffPair.Value.ID, 0);
            }
        }
    }
    public BuffInfo GetBuffInfo()
    {
        return m_cBuffInfo;
    }

    public bool IsSprint()
    {
        // Always false, whatever buffs are active.
        return false;

    }

	public bool isMagnet
	{
		get{
            return m_isMagnet;
        }
        set
        {
            m_isMagnet = value;
        }
    }

    public bool isPhantom
    {
        get
        {
            return m_isPhantom;
        }
        set
        {
            m_isPhantom = value;
        }
    }

    public bool isShield
    {
        get
        {
            return m_isShield;
        }
        set
        {
            m_isShield = value;
        }
    }

    public bool isNpcShield
    {
        get
        {
            return m_isNpcShield;
        }
        set
        {
            m_isNpcShield = value;
        }
    }

    public int GetBuffCount()
    {
        return m_mapBuff.Count;
    }

    public BuffBase RaceShield
    {
        get
        {
            return m_RaceShield;
        }
        set
        {
            m_RaceShield = value;
        }
    }
    public UseShield NpcShield
    {
        get
        {
            return m_NpcShield;
        }
        set
        {
            m_NpcShield = value;
        }
    }
    //Buff OP
    //------------------------------------------------------
    public void AddBuff(int id, BuffBase buff)
    {
        m_mapBuff.Add(buff);
        // The per-id count rises once per AddBuff, which is the value the DataAdd cap is checked
        // against.
        m_mapBuffAdd[id]++;

    }

    public void RemoveBuff(int id, BuffBase buff)
    {
        m_mapBuff.Remove(buff);
        // The count is clamped at zero, so an extra RemoveBuff cannot drive it negative.
        if (m_mapBuffAdd[id] > 0)
        {
            m_mapBuffAdd[id]--;
        }
        else
        {
            m_mapBuffAdd[id] = 0;
        }
    }

    public void UpradeBuffInfo()
    {
        // A fresh BuffInfo each pass means totals are rebuilt rather than added on top of the last
        // pass.
        m_cBuffInfo = new BuffInfo();
        foreach (BuffBase ba in m_mapBuff)
        {
            //calculate buff info
            ba.Excute();
        }
    }

    //stop all buff
    public void StopAll()
    {
        // The loop ends only if each OnBuffEnd call takes its buff out of m_mapBuff, since index 0
        // is read again every pass.
        while (m_mapBuff.Count > 0)
        {
            m_mapBuff[0].OnBuffEnd();
        }

        m_cBuffInfo = new BuffInfo();

        // Listeners receive the emptied BuffInfo.
        EventManager.TriggerEvent(EventKey.BuffStart, false, m_cBuffInfo);
    }

    public void Pause(int buffId)
    {
        // Every active instance with the given id is paused, not just the first one.
        for (int i = 0; i < m_mapBuff.Count; i++)
        {
            if (m_mapBuff[i].Id == buffId)
            {
                m_mapBuff[i].BuffTimer.PauseCount();
            }
        }
    }

    public void Continue(int buffId)
    {
        for (int i = 0; i < m_mapBuff.Count; i++)
        {
            if (m_mapBuff[i].Id == buffId)
            {
                m_mapBuff[i].BuffTimer.ContinueCount();
            }
        }
    }

    public void PuaseAll()
    {
        for (int i = 0; i < m_mapBuff.Count; i++)
        {
            m_mapBuff[i].BuffTimer.PauseCount();
        }
    }

    public void ContinueAll()
    {
        for (int i = 0; i < m_mapBuff.Count; i++)
        {
            m_mapBuff[i].BuffTimer.ContinueCount();
        }
    }

    //relation check
    //------------------------------------------------------
    public BuffRelation GetRelation(int buffId)
    {
        // Precedence: Mutex wins outright. Otherwise a same-id buff gives DataAdd or TimeAdd by
        // its AddType. A match in ReplacedList then overrides that with Replayed. If the relation
        // is still Null, a same-id buff gives Replayed, and anything else gives Coexist.
        BuffRelation relationType = BuffRelation.Null;

        foreach (BuffBase ba in Instnace.m_mapBuff)
        {
            // Mutex is found when any active buff lists the new id in its own MutexList.
            int[] mutexArray = CsvTable<Buff>.GetRow(ba.Id).MutexList;
            for (int i = 0; i < mutexArray.Length; i++)
            {
                if (buffId == mutexArray[i])
                {
                    relationType = BuffRelation.Mutex;
                }
            }
        }

        if (relationType == BuffRelation.Null)
        {
            foreach (BuffBase ba in Instnace.m_mapBuff)
            {
                if (ba.Id == buffId)
                {
                    // Example: active buff 5 with AddType Data, and a new 5 whose ReplacedList
                    // names no active buff, yields DataAdd. If its AddType is neither Data nor
                    // Time, the relation stays Null here and falls through to Replayed below.
                    AddType addType = (AddType)CsvTable<Buff>.GetRow(buffId).AddType;
                    if (addType == AddType.Data)
                    {
                        relationType = BuffRelation.DataAdd;
                    }
                    else if (addType == AddType.Time)
                    {
                        relationType = BuffRelation.TimeAdd;
                    }
                }
            }

            // This runs after the AddType check, so it can turn a DataAdd or TimeAdd result into
            // Replayed.
            int[] replayArray = CsvTable<Buff>.GetRow(buffId).ReplacedList;
            for (int i = 0; i < replayArray.Length; i++)
            {
                foreach (BuffBase ba in Instnace.m_mapBuff)
                {
                    if (ba.Id == replayArray[i])
                    {
                        relationType = BuffRelation.Replayed;
                        m_relpayList.Add(ba);
                    }

                }
            }

            if (relationType == BuffRelation.Null)
            {
                foreach (BuffBase ba in Instnace.m_mapBuff)
                {
                    if (ba.Id == buffId)
                    {
                        relationType = BuffRelation.Replayed;
                        m_relpayList.Add(ba);
                    }

                }

                if (relationType != BuffRelation.Replayed)
                {
                    relationType = BuffRelation.Coexist;
                }
            
            }
        }

        return relationType;

    }


    public int State
    {
        get
        {
            return m_iState;
        }
    }

    public int StateCheck(int state, int pos)
    {
        // Positions are 1-based. Example: pos 3 gives mask 4, StateCheck(5, 3) returns 4 (nonzero,
        // so set), StateAdd(1, 3) returns 5 and StateDel(5, 3) returns 1.
        return state & (1 << (pos - 1));
    }

    public int StateAdd(int state, int pos)
    {
        state = state | 1 << (pos - 1);
        return state;
    }

    public int StateDel(int state, int pos)
    {
        return state & ~(1 << (pos - 1));
    }
}
