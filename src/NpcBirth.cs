/*
 * Reads an npc birth group row into spawn settings: first lane, distance range, maximum count and
 * npc list. An unknown group id leaves every property at its default, including a null npc list.
 */
using System.Collections.Generic;
using UnityEngine;

public class NpcBirth
{
    public NpcBirth(int pNoramlBirthGroupId)
    {

        NpcBirthGroup pNbg = CsvTable<NpcBirthGroup>.GetRow(pNoramlBirthGroupId);
        if(pNbg == null)
        {
            return;
        }

        //出生车道
        firstTrack = pNbg.FirstTrack;
        // Set to -1 rather than read from the row.
        firstDistance = -1;
        minDis = pNbg.Distance[0];
        maxDis = pNbg.Distance[1];
        maxCount = pNbg.MaxCount;
        npcBDList = GKDispose.GetNpcBD(pNbg.NpcId);
    }

    public int firstTrack { get; private set;}

    public float firstDistance { get; private set;}

    public int minDis { get; private set; }

    public int maxDis { get; private set; }

    public int maxCount { get; private set; }

    public List<NpcBD> npcBDList { get; private set; }
}
