/*
 * Gives a racing NPC timed speed bursts. Starting ten seconds after Init, TryChangeSpeed selects
 * the RaceAi row for the current distance and picks a random entry from its parsed Params. That
 * entry either only sets the next delay or changes speed, and TryChangeSpeed then reschedules
 * itself after cdTime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RaceSpeedItem
{
	private List<float[]> m_List;

	public RaceSpeedItem(string pValue)
	{
		m_List = new List<float[]>();
		// Params like "50,1.5,7,3,12;50,8" become one float array per ';'-separated entry.
		string[] strArr = pValue.Split(';');
		foreach (string spl in strArr)
		{
			float[] itemArr = CsvDispose.StringToFloats(spl, ',');
			m_List.Add(itemArr);
		}
	}

	/// <summary>
	/// 获取加速数据- ["概率", "关键字", "加速比例", "加速特效", "持续时间", "加速CD"]
	/// </summary>
	public float[] GetRandomSpeed()
	{
		return ToolMath.RandomItem(m_List, 0);
	}
}

public class RaceChangeSpeed : RaceAIBase
{
	private Dictionary<int, RaceSpeedItem> m_Dic;

	public override void Init(NPCObject pNpcObject, NpcRace pNpcRace)
	{
		base.Init(pNpcObject, pNpcRace);

		m_Dic = new Dictionary<int, RaceSpeedItem>();
		TimeManager.AddTimeBack(new TimeBackHandle(TryChangeSpeed), 0f, 10f, 1);	// 10秒cd.
	}
	
	private void TryChangeSpeed(object[] pArgs=null)
	{
		// 1、如果有配置加速CD的话则使用配置的CD
		if(!RefleshValues())
		{
			cdTime = (cdTime == 0f) ? 10f : cdTime;		// 如果没读到则使用10秒
		}
		else if(!string.IsNullOrEmpty(curValues))
		{
			RaceSpeedItem item = null;
			if(!m_Dic.TryGetValue(curRaceAiId, out item))
			{
				item = new RaceSpeedItem(curValues);
				m_Dic.Add(curRaceAiId, item);
			}
			float[] speedRatioArr = item.GetRandomSpeed();
			// A two-value entry only sets the delay, e.g. "50,8" waits 8 s; longer entries go to
			// DoChangeSpeed.
			if(speedRatioArr.Length == 2)
			{
				cdTime = speedRatioArr[1];
			}
			else
			{
				DoChangeSpeed(speedRatioArr);	
			}
		}
		TimeManager.AddTimeBack(new TimeBackHandle(TryChangeSpeed), 0f, cdTime, 1);
	}

	private void DoChangeSpeed(float[] pSpeedData)
	{
		// Index 0 is not read here; "50,1.5,7,3,12" applies ratio 1.5 with effect 7 for 3 s and
		// retries after 12 s.
		float speedRatio = pSpeedData[1];
		int fxId = (int)pSpeedData[2];
		float speedTime = pSpeedData[3];
		cdTime = pSpeedData[4];
		npcObj.ChangeSpeedAndBack(speedRatio, fxId, speedTime);
	}

	public override void Release()
	{
		base.Release();

		TimeManager.RemoveTimeBack(new TimeBackHandle(TryChangeSpeed));
	}
}
