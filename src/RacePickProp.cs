/*
 * Resolves a prop pickup for a racing NPC. The distance-selected row's Params are parsed into int
 * arrays and one is picked at random. Its first value selects a speed change, a missile or a
 * shield.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RacePickProp : RaceAIBase
{
	private List<int[]> GetPropList(string pValue)
	{
		List<int[]> nList = new List<int[]>();
		if (string.IsNullOrEmpty(pValue)) return nList;
		//Values规则:{道具概率(1:2:4).....类型2(2:1)}概率类型和参数用“:”隔开 数据与数据之间用“;”隔开
		string[] valArr = pValue.Split(';'); //所有概率参数
		foreach (string valSpl in valArr)
		{
			int[] temp = CsvDispose.StringToInts(valSpl, ':');
			nList.Add(temp);
		}
		return nList;
	}


	public void PickProp()
	{
		if(!RefleshValues())
		{
			Debug.Log("RaceAI 拾取道具:区间范围外什么也没得到.");
			return;
		}
		List<int[]> proList = GetPropList(this.curValues);
		// From "2:1;3:4" the list is [2,1] and [3,4]; RandomItem is given column 1, and the switch
		// reads column 0 as the prop type.
		int[] data = ToolMath.RandomItem(proList, 1);
		switch (data[0])
		{
			case 0://加速 身上状态加速
				ChangeSpeed(1.2f, 1030);
				break;
			case 1://减速
				ChangeSpeed(0.8f, 3010);
				break;
			case 2://射击
				GetMissile();
				break;
			case 3://护盾
				GetShield();
				break;
		}
	}

	private void ChangeSpeed(float pSpeedScale, int pFxId)
	{
		if (pSpeedScale >= 1) Debug.Log("拾取道具:加速."); else Debug.Log("拾取道具:减速.");
		npcObj.ChangeSpeedAndBack(pSpeedScale, pFxId, 3f);
	}

	private void GetShield()
	{
		Debug.Log("拾取道具:护盾.");
		npcRace.AddShield(1);
		npcRace.ReduceMissile(-1);
	}

	private void GetMissile()
	{
		Debug.Log("拾取道具:飞弹.");
		npcRace.AddMissile(1);
		npcRace.ReduceShield(-1);
	}
}
