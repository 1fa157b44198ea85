/*
 * Reads the reverse-direction spawn fields of an npc birth group: probability, count and npc list.
 * An unknown id leaves zeros and a null list, and EndlessMgr still passes the result on to
 * NpcReverse.
 */
using System.Collections.Generic;
using UnityEngine;

public class NpcReverseData
{
    public NpcReverseData(int pReverseNpcGroupId)
    {
        NpcBirthGroup pNbg = CsvTable<NpcBirthGroup>.GetRow(pReverseNpcGroupId);
        if(pNbg == null)
        {
            return;
        }
        birthProb = pNbg.ReverseBirthProb;
        birthCount = pNbg.ReverseBirthCount;
        npcBDList = GKDispose.GetNpcBD(pNbg.ReverseNpcId);
    }

    /// <summary>
    /// 生成概率
    /// </summary>
    public int birthProb { get; private set; }

    /// <summary>
    /// 生成数量
    /// </summary>
    public int birthCount { get; private set; }

    /// <summary>
    /// 逆向Npc列表
    /// </summary>
    public List<NpcBD> npcBDList { get; private set; }
}
