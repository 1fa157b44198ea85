/*
 * Decides, when a car is within 100 ahead, whether a racing NPC rams it or moves sideways, then
 * waits five seconds before deciding again.
 */
using System;
using UnityEngine;
using System.Globalization;

public class RaceHitNpc : RaceAIBase
{
	private int m_CarLayer;
	private bool m_HasMove;

	public override void Init(NPCObject pNpcObj, NpcRace pNpcRace)
	{
		base.Init(pNpcObj, pNpcRace);

		m_CarLayer = 1 << LayerMask.NameToLayer("Car");
	}

	public bool NeedHitNpc(ref float pSpeedBL)
	{
		int ratio = 0;
		
		// curValues must hold at least two comma-separated fields: "40,1.2" gives a 40-in-100
		// chance and writes 1.2 into the ref speed; a failed parse writes 0.
		string[] strArr = curValues.Split(',');
		int.TryParse(strArr[0], out ratio);						// 解析几率
		float.TryParse(strArr[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out pSpeedBL);				// 解析获得臭虫速度
		return ToolMath.InProb(ratio, 100);
	}


	public override void AIUpdate(float pDisTime)
	{
		if (m_HasMove || npcObj.NpcModel == null) return;
		if (!npcObj.FrontHasCar(100, m_CarLayer)) return;	// 100米内没有车
		if (!this.RefleshValues()) return;
		m_HasMove = true;

		// 100米内有车,开始规避
		if (!NeedHitNpc(ref npcObj.hitNpcSpeed))
		{
			// 计算左右两边距离,有障碍物的话往离障碍物近的方向进行移动
			float leftDis = -1, rightDis = -1;
			// Sideways move as in NAElude but probing 15 instead of 10; when ramming, no lateral
			// move is made here.
			npcObj.GetLeftRightDis(15, ref leftDis, ref rightDis);
			// 左右边都没有障碍物可移动的话,是在中间的话往左边移动否则往右边移动
			if (leftDis == -1 && rightDis == -1)
			{
				if (npcObj.GetHorLen() > 0)
					leftDis = 0;
				else
					rightDis = 0;
			}
			int hitOffsetDis = UnityEngine.Random.Range(5, 10);
			float hitDis = leftDis > rightDis ? -hitOffsetDis : hitOffsetDis;
			npcObj.SetHorHitMove(hitDis);

		}
		TimeManager.AddTimeBack(new TimeBackHandle(ResetMoveState), 0f, 5f, 1);
	}

	private void ResetMoveState(object[] pArgs)
	{
		m_HasMove = false;
	}

	public override void Release()
	{
		base.Release();

		TimeManager.RemoveTimeBack(new TimeBackHandle(ResetMoveState));
	}
}
