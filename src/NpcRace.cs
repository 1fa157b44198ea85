/*
 * Racing-opponent AI made of six RaceAIBase helpers. Init builds each helper bound to this NPC and
 * sorts every RaceAi table row into one of them by EventType. The public methods forward calls to
 * the matching helper. Per frame only the NPC-hit helper is updated, and Release tears all helpers
 * down through m_RaceList.
 */
using System.Collections.Generic;

public class NpcRace : NABase
{
	// AI各个类
	private RacePickProp m_RacePickProp;
	private RaceHitNpc m_RaceHitNpc;
	private HitRoadsize m_HitRoadsize;
	private UseShield m_UseShield;
	private UseMissile m_UseMissile;
	private RaceChangeSpeed m_RaceChangeSpeed;

	private List<RaceAIBase> m_RaceList;

    public override void Init(NPCObject pNpcObj)
	{
		// Must come before the helpers, since CreateRaceAI passes npcObject to each one;
		// m_RaceList must also exist before the first CreateRaceAI call.
		base.Init(pNpcObj);
		m_RaceList = new List<RaceAIBase>();
		// 初始化各项Race功能
		m_RacePickProp = this.CreateRaceAI<RacePickProp>();
		m_RaceHitNpc = this.CreateRaceAI<RaceHitNpc>();
		m_HitRoadsize = this.CreateRaceAI<HitRoadsize>();
		m_UseShield = this.CreateRaceAI<UseShield>();
		m_UseMissile = this.CreateRaceAI<UseMissile>();
		m_RaceChangeSpeed = this.CreateRaceAI<RaceChangeSpeed>();
		
		// 填充每项Race参数
		foreach(RaceAi tRace in CsvTable<RaceAi>.GetTable().Values)
		{
			// EventType 3 goes to missiles and 4 to shields; values outside 0 to 5 are dropped.
			switch(tRace.EventType)
			{
				case 0:
					m_RacePickProp.AddRaceAI(tRace);
					break;
				case 1:
					m_RaceHitNpc.AddRaceAI(tRace);
					break;
				case 2:
					m_HitRoadsize.AddRaceAI(tRace);
					break;
				case 3:
					m_UseMissile.AddRaceAI(tRace);
					break;
				case 4:
					m_UseShield.AddRaceAI(tRace);
					break;
				case 5:
					m_RaceChangeSpeed.AddRaceAI(tRace);
					break;
			}
		}
	}


	private T CreateRaceAI<T>() where T : RaceAIBase, new()
	{
		T raceAiobj = new T();
		raceAiobj.Init(npcObject, this);
		m_RaceList.Add(raceAiobj);
		return raceAiobj;
	}

	public void PickProp()
	{
		m_RacePickProp.PickProp();
	}

	public bool NeedHitRoadsize()
	{
		return m_HitRoadsize.NeedHitRoadsize();
	}

	public void TryUseShield()
	{
		m_UseShield.TryUseShield();
	}

	public void AddMissile(int pCount = 1)
	{
		m_UseMissile.AddMissile(pCount);
	}
	public void ReduceMissile(int pCount = -1)
	{
		m_UseMissile.ReduceMissile(pCount);
	}

	public void AddShield(int pCount = 1)
	{
		m_UseShield.AddShield(pCount);
	}

	public void ReduceShield(int pCount = -1)
	{
		m_UseShield.ReduceShield(pCount);
	}

	public override void NpcUpdate(float pDisTime)
	{
		// 碰撞事件计算是否该Npc需要撞玩家
		if (m_RaceHitNpc == null) return;
		m_RaceHitNpc.AIUpdate(pDisTime);
	}

	public override void Release()
	{
		base.Release();
		// m_RaceList lets Release reach every helper without naming each field.
		foreach (RaceAIBase race in m_RaceList)
			race.Release();
		m_RaceList.Clear();
	}
}
