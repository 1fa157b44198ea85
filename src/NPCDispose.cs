/*
 * Static helpers for lane picks, distance to the player, actor NPC ranking and weighted spawn
 * draws.
 */
using UnityEngine;
using System.Collections.Generic;

public class NPCDispose
{
	/// <summary>
	/// 随机一个轨道点
	/// </summary>
	public static float RandomTrackPoint()
	{
		return SceneDispose.LanePointList[Random.Range(0, SceneDispose.LanePointList.Count)];
	}
	
	/// <summary>
	/// 计算与Npc 的距离
	/// </summary>
	public static float GetDistance(NPCObject nPCObject, PlayerObject playerObject)
	{
		float distance = 0f;
		if(playerObject == null)
			return distance;
		float playerPos = playerObject.GetPosition();
		// Player positions at or below 1 count as 10, so an NPC at 50 with the player at 0 gives
		// 40. A positive result means the NPC is ahead.
		if(playerPos <= 1f)
			playerPos = 10f;
		distance = nPCObject.GetPosition() - playerPos;
		return distance;
	}
	
	public static int GetRanking(List<NPCObject> pActorNpcList)
	{
		// The player's rank is 1 plus the actor NPCs strictly ahead. With two ahead, those rank 1
		// and 2, the player ranks 3, and NPCs behind rank 4 onward.
		int ranking = 1;
		PlayerObject playerObject = PlayerManager.GetPlayer();
		if(playerObject == null)
			return ranking;
		List<NPCObject> frontNpcList = new List<NPCObject>();
		List<NPCObject> backNpcList = new List<NPCObject>();
		
		foreach(NPCObject pNPC in pActorNpcList)
		{
			if(pNPC.GetPosition() > playerObject.GetPosition())
			{
				ranking ++;
				frontNpcList.Add(pNPC);
			}
			else
			{
				backNpcList.Add(pNPC);
			}
		}
		SortOfNpc(ref frontNpcList);
		SortOfNpc(ref backNpcList);
		for(int i = 0; i < frontNpcList.Count; ++ i)
		{
			frontNpcList[i].Ranking = i + 1;
		}
		if(frontNpcList.Count > 0)
			NPCManager.Instance.lastActorNpc = frontNpcList[frontNpcList.Count - 1].NpcId;
		for(int i = 0; i < backNpcList.Count; ++ i)
		{
			backNpcList[i].Ranking = ranking + i + 1;
		}
		// lastActorNpc ends as the rearmost actor NPC.
		if(backNpcList.Count > 0)
			NPCManager.Instance.lastActorNpc = backNpcList[backNpcList.Count - 1].NpcId;
		return ranking;
	}
	
	private static void SortOfNpc(ref List<NPCObject> pNpcList)
	{
		if(pNpcList.Count < 2)
			return;
		int count = pNpcList.Count;
		NPCObject temp = null;
		for(int i = 0; i < count; ++ i)
		{
			for(int j = i+1; j < count; ++ j)
			{
				if(pNpcList[j].GetPosition() > pNpcList[i].GetPosition())
				{
					temp = pNpcList[i];
					pNpcList[i] = pNpcList[j];
					pNpcList[j] = temp;
				}
			}
		}
	}
	
	public static float GetNextIndex(ref int pLastIndex, List<float> pValueList)
	{
	 	List<int> indexList = new List<int>();
		for(int i = 0; i < pValueList.Count; ++ i)
		{
			if(i != pLastIndex)
				indexList.Add(i);
		}
		// Picks any index except pLastIndex and stores it back; with 3 lanes and a last index of
		// 1, it returns lane 0 or 2. It needs at least one other index to exist.
		pLastIndex = Random.Range(0, indexList.Count);
		pLastIndex = indexList[pLastIndex];
		return pValueList[pLastIndex];
	}
	
	public static int GetBirthNEId(List<NpcBD> pNpcBDList)
	{
		if(pNpcBDList == null)
			return -1;
		int probCount = 0;
		foreach(NpcBD pBD in pNpcBDList)
		{
			probCount += pBD.BirthProb;
		}
		// Draws a number in 1..total weight: weights 3 and 1 give 1-3 for the first entry and 4
		// for the second. Police entries are passed over while one exists.
		probCount = Random.Range(1, probCount + 1);
		int tempCount = 0;
		NpcBD npcBD = null;
		foreach(NpcBD pBD in pNpcBDList)
		{
			tempCount += pBD.BirthProb;
			if(tempCount >= probCount)
			{
				Npc npc = CsvTable<Npc>.GetRow(pBD.NpcEmplateId);
				if(!NPCManager.HasPolice() || !ToolMath.IntInValues(npc.AIType, (int)NPCAIType.Police))
				{
					npcBD = pBD;
					break;
				}
			}
		}
		if(npcBD == null)
			return -1;
		npcBD.AddBirth();
		// Capped entries leave the caller's list, so later draws skip them.
		if(npcBD.FinishBirth())
			pNpcBDList.Remove(npcBD);
		return npcBD.NpcEmplateId;
	}
}
