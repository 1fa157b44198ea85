/*
 * Builds an npc entry from three comma-separated integers: id, lane and start length.
 */
using UnityEngine;

public class ActorNpc
{
    //100050000,2,25
    public int npcId;
    public int lane;
    public int startLen;

    public ActorNpc(string pValue)
    {
        int[] result = CsvDispose.StringToInts(pValue, ',');
        // With fewer than three values, the error is logged and all fields stay zero; extra values
        // are ignored.
        if(result.Length < 3)
        {
            Debug.LogError("Actor npc data lenght is less of 3, data:" + pValue);
            return;
        }
        npcId = result[0];
        lane = result[1];
        startLen = result[2];
    }
}
