/*
 * Keeps a racing NPC's missile count and fires on a self-rescheduling timer while any remain, with
 * each try gated by the distance row's chance.
 */
using System;
using UnityEngine;
using System.Globalization;

public class UseMissile : RaceAIBase
{
	private int m_MissileCount;

	public void AddMissile(int pCount)
	{
		m_MissileCount += pCount;
		// 刚加载完Missile的话需要尝试使用一次
		TryUseMissile();
	}

	public void ReduceMissile(int pCount)
	{
		m_MissileCount -= 1;
		if (m_MissileCount < 0)
			m_MissileCount = 0;
	}

	public void TryUseMissile(object[] pArgs = null)
	{
		// 如果飞弹足够的话判断CD到了没，到了的话开始锁定 Npc计算几率来进行射击
		if (m_MissileCount <= 0) return;
		if (RefleshValues())
		{
			int ratio = 0;

			// Params "30,4" give a 30-in-100 chance to fire now and a 4 s wait before the next
			// try; with no matching row the previous cdTime is reused.
			string[] strArr = curValues.Split(',');
			int.TryParse(strArr[0], out ratio);						// 解析几率
			float.TryParse(strArr[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out cdTime);					// 解析获得清CD

			if (ToolMath.InProb(ratio, 100))
			{
				m_MissileCount--;
				npcObj.SendMissile();
				HUDRoot.Instance.Play(RaceMissileType.Warning, PlayerManager.GetPlayer().MeshModel.transform);
			}
		}
		// 循环CD尝试是否锁定 Npc计算几率来进行射击
		if (m_MissileCount > 0)
		{
			TimeManager.AddTimeBack(new TimeBackHandle(TryUseMissile), 0f, cdTime, 1);
		}
	}

	public override void Release()
	{
		base.Release();

		TimeManager.RemoveTimeBack(new TimeBackHandle(TryUseMissile));
	}
}
