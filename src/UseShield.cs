/*
 * Keeps a racing NPC's shield count and, when asked, may raise a shield. It registers itself with
 * BuffManager, attaches the effect of Buff row 1007 to the NPC mesh and ends the shield after that
 * row's BuffTime.
 */
using UnityEngine;

public class UseShield : RaceAIBase
{
	private int m_ShieldCount;			// 护盾数量

	private FxLoder m_FxLoader;

	public void AddShield(int pCount)
	{
		m_ShieldCount += pCount;
	}

	public void ReduceShield(int pCount)
	{
		m_ShieldCount -= pCount;
		if (m_ShieldCount < 0)
			m_ShieldCount = 0;
	}

	/// <summary>
	/// 判断是否开护盾
	/// </summary>
	public void TryUseShield()
	{
		if (m_ShieldCount <= 0) return;

		if (!RefleshValues()) return;
		int probability = 0;
		// Params here are a single integer chance, e.g. "25" for 25 in 100; an unparsable value
		// gives 0.
		int.TryParse(curValues, out probability);
		if (ToolMath.InProb(probability, 100))
		{
			m_ShieldCount--;
			ShieldStart();
		}
	}

	public void ShieldStart()
	{
		// 加载护盾特效
		// 记录护盾CD
		// TimeManager定时取消护盾CD
		BuffManager.Instnace.NpcShield = this;
		Buff buff = CsvTable<Buff>.GetRow(1007);
		m_FxLoader = new FxLoder();
		m_FxLoader.LoadFx(buff.FxId, npcObj.MeshModel.transform, true);
		BuffManager.Instnace.isNpcShield = true;
		TimeManager.AddTimeBack(new TimeBackHandle(ShieldEnd), 0f, buff.BuffTime, 1);
	}

	public void ShieldEnd(object args)
	{
		// Nothing to undo once BuffManager no longer holds an NPC shield.
		if (BuffManager.Instnace.NpcShield == null) return;
		if (m_FxLoader != null) m_FxLoader.DestroyFx();
		m_FxLoader = null;
		BuffManager.Instnace.isNpcShield = false;
		BuffManager.Instnace.NpcShield = null;	//移除当前NPC上的护盾
		TimeManager.RemoveTimeBack(new TimeBackHandle(ShieldEnd));
	}
}
