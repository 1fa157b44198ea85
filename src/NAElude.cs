/*
 * Makes an NPC move sideways when a car is within 30 ahead, then blocks further moves for one
 * second.
 */
using System;
using UnityEngine;

public class NAElude : NABase
{
	private int m_CarLayer;
	private bool m_HasMove;

	public NAElude()
	{
		// Single-bit mask for the "Car" layer, e.g. layer 8 gives 256.
		m_CarLayer = 1 << LayerMask.NameToLayer("Car");
	}

	public override void NpcUpdate(float pDisTime)
	{
		// 如果有这个Npc但并没有创建实体的话返回,或者已经左右移动的话返回
		if (npcObject.NpcModel == null || m_HasMove) return;
		if (!npcObject.FrontHasCar(30, m_CarLayer))	return;	// 30米内没有车
		// 30米内有车,开始规避
		m_HasMove = true;
		// 找10米内左右两边距离,有障碍物的话往离障碍物近的方向进行移动
		float leftDis = -1, rightDis = -1;
		npcObject.GetLeftRightDis(10, ref leftDis, ref rightDis);
		// 左右边都没有障碍物可移动的话,是在中间的话往左边移动否则往右边移动
		if (leftDis == -1 && rightDis == -1)
		{
			if (npcObject.GetHorLen() > 0)
				leftDis = 0;
			else
				rightDis = 0;
		}
		// A value of -1 means nothing was found; with neither side found, an offset above 0 sets
		// leftDis to 0, so the sign goes negative. Random.Range(5, 10) returns 5 to 9, so leftDis
		// 0 and rightDis -1 with a roll of 7 give -7.
		int hitOffsetDis = UnityEngine.Random.Range(5, 10);
		float hitDis = leftDis > rightDis ? -hitOffsetDis : hitOffsetDis;
		npcObject.SetHorHitMove(hitDis);

		// 1秒后重置移动状态
		TimeManager.AddTimeBack(new TimeBackHandle(ResetMoveState), 0f, 1f, 1);
	}

	public override void Reset()
	{
		m_HasMove = false;
	}

	private void ResetMoveState(object[] pArgs)
	{
		m_HasMove = false;
	}
}
