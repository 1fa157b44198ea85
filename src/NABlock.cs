/*
 * Makes an NPC swerve toward the player's side once it is at least Config.BlockDisMin away, then
 * lets a timer end the turn and re-arm the check.
 */
using System;
using UnityEngine;

public class NABlock : NABase
{
	private bool m_HasBlock;

	private Vector3 m_PlayerPoint;	// 玩家当前坐标
	private Vector3 m_NpcPoint;		// Npc当前坐标


	public override void NpcUpdate(float pDisTime)
	{
		// m_HasBlock is cleared only by the timer callback or Reset, so one swerve runs at a time.
		if(m_HasBlock) return;

		m_PlayerPoint = PlayerManager.GetPlayer().CarModel.transform.position;
		if (npcObject.NpcModel == null) return;	// 如果有这个Npc但并没有创建实体的话返回
		m_NpcPoint = npcObject.NpcModel.transform.position;
		float playerMyDis = Vector3.Distance(m_PlayerPoint, m_NpcPoint);
		
		if(playerMyDis >= Config.BlockDisMin)
		{
			m_HasBlock = true;
			// 向左或向右转向,0.5到1秒后停止
			float disHorLen = npcObject.GetHorLen() - PlayerManager.GetPlayer().GetHorLen();
			// Positive means the NPC's horizontal offset exceeds the player's, e.g. 3 - 1 = 2
			// moves Left; zero or negative moves Right.
			if (disHorLen > 0)
			{
				npcObject.EnterHorMove(MoveType.Left);
				npcObject.HorTurn(MoveType.Left);
			}
			else
			{
				npcObject.EnterHorMove(MoveType.Right);
				npcObject.HorTurn(MoveType.Right);
			}
			TimeManager.AddTimeBack(new TimeBackHandle(StopHorTurn), 0f, UnityEngine.Random.Range(0.5f, 1f), 1);
		}
		
	}

	private void StopHorTurn(object[] pArgs)
	{
		m_HasBlock = false;
		npcObject.StopHorTurn();
	}

	public override void Reset()
	{
		m_HasBlock = false;
	}
}
