/*
 * Shared state for race AI helpers: the RaceAi rows of one event type, the row currently selected
 * by distance, and a CD time the subclasses reschedule with.
 */
using System.Collections.Generic;

public class RaceAIBase
{
	public List<RaceAi> raceAIList;	// AI列表
	public string curValues;		// 当前Values
	public int curRaceAiId;			// 当前RaceAiId
	public float cdTime;			// 当前CD时间
	public NPCObject npcObj;		// NPC对象
	public NpcRace npcRace;			// NpcRace对象
	
	public virtual void Init(NPCObject pNpcObject, NpcRace pNpcRace)
	{
		npcObj = pNpcObject;
		npcRace = pNpcRace;
		raceAIList = new List<RaceAi>();
	}

	public void AddRaceAI(RaceAi pRaceAi)
	{
		raceAIList.Add(pRaceAi);
	}

	/// <summary>
	/// 刷新Values参数
	/// </summary>
	public bool RefleshValues()
	{
		// 如果玩家没创建的话返回false
		if(PlayerManager.GetPlayer() == null) return false;
		
		float playerPos = PlayerManager.GetPlayer().GetPosition();
		float npcPos = npcObj.GetPosition();
		// 计算玩家与Npc当前距离
		int curDis = (int)(npcPos-playerPos);
		for(int i=0; i<raceAIList.Count; i++)
		{
			// The first row whose [Distance[0], Distance[1]) range holds the truncated gap wins;
			// an NPC at 130.7 and a player at 100 give 30, matching a 0-to-50 row. With no match,
			// curValues keeps its old value.
			if(curDis >= raceAIList[i].Distance[0] && curDis < raceAIList[i].Distance[1])
			{
				this.curRaceAiId = raceAIList[i].ID;
				this.curValues = raceAIList[i].Params;
				return true;
			}
		}
		return false;
	}

	public virtual void AIUpdate(float pDisTime) { }

	public virtual void Release() { }
}
