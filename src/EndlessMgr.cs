/*
 * Tracks endless-mode progress in static state: the current Endless row, or gas station, and the
 * active wave group id. Reflesh must run first. It resets the counters from the configured wave
 * pair and moves to the first row. Each NextGasStation call advances one row, installs that row's
 * npc birth and reverse settings, and announces the new and previous rows. NextWate steps the wave
 * id up to the configured cap.
 */
using System.Collections.Generic;
using UnityEngine;

public class EndlessMgr
{
    private static int m_EndlessIndex;
    private static int m_WateGId;

    private static int m_CurWateGCount;
    private static int m_MaxWateGCount;

    private static Endless m_EndlessRow;

    private static List<PropFixData> m_GasStationList;

    public static void Reflesh()
    {
        m_EndlessIndex = 0;
        m_CurWateGCount = 0;

        // Starts one below the first configured id, so the first NextWate lands on it; e.g. [5, 3]
        // gives 5, 6, 7, then 7 again.
        m_WateGId = Config.EndlessWate[0] - 1;
        m_MaxWateGCount = Config.EndlessWate[1];

        GetGasStationList();
        NextGasStation();
    }

    public static void NextGasStation()
    {
        m_EndlessIndex++;
        Endless cur = null;
        Endless next = null;
        Endless nextEndless = CsvTable<Endless>.GetRow(m_EndlessIndex);
        // Past the last row, the stored row stays as it was and the event fires with two nulls.
        if (nextEndless != null)
        {
            m_EndlessRow = nextEndless;

            if(CsvTable<NpcBirthGroup>.GetRow(m_EndlessRow.NormalNpc) != null)
            {
                //刷个群
                NpcBirth pBirthData = new NpcBirth(m_EndlessRow.NormalNpc);
                NPCBirthMgr.SetNpcBirthData(pBirthData);
            }

            ;//刷个反方向
            NpcReverseData pNpceData = new NpcReverseData(m_EndlessRow.ReverseNpc);
            NpcReverse.SetNpcReverseData(pNpceData);

            // This reads the same index again, so next is the row just stored; cur is the previous
            // row from the second station on.
            next = CsvTable<Endless>.GetRow(m_EndlessIndex);
            if (m_EndlessIndex > 1)
            {
                cur = CsvTable<Endless>.GetRow(m_EndlessIndex - 1);
            }
            
        }

        //设置加油站显示
        EventManager.TriggerEvent(EventKey.GasStationPoint, true, next, cur);
        
    }

    public static void NextWate()
    {
        if (m_CurWateGCount < m_MaxWateGCount)
        {
            m_CurWateGCount++;
            m_WateGId++;
        }
        WaveMgr.Instance.SetWave(m_WateGId);
    }

    public static int GetWateGroupId()
    {
        return m_WateGId;
    }

    public static Endless GetEndless()
    {
        return m_EndlessRow;
    }

    /// <summary>
    /// 返回加油站的列表，可以循环取
    /// </summary>
    public static List<PropFixData> GetGasStationList()
    {
        // Built once and cached; Reflesh does not rebuild it.
        if (m_GasStationList != null)
            return m_GasStationList;

        m_GasStationList = new List<PropFixData>();
        Dictionary<int, Endless> table = CsvTable<Endless>.GetTable();
        foreach (Endless row in table.Values)
        {
            PropFixData pPropFix = new PropFixData(1014, row.GasStation);
            m_GasStationList.Add(pPropFix);
        }
        return m_GasStationList;
    }
}
