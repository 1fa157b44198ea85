/// <summary>
/// Pursuing NPC: once two units ahead of the player it moves once to the player's lateral position.
/// Past Config.PursueStopLen it stops, becomes hittable and is deleted three seconds later.
/// </summary>
public class NAPursue : NABase
{
	private bool m_InPlayerFront;
	private float m_Dis;

	public override void NpcUpdate(float pDisTime)
	{
		m_Dis = npcObject.GetPosition() - PlayerManager.GetPlayer().GetPosition();
		if(m_Dis >= 2 && !m_InPlayerFront)
		{
			m_InPlayerFront = true;
			float playerHorLen = PlayerManager.GetPlayer().GetHorLen();
			npcObject.HorMoveTo(playerHorLen, 10f);	// 跨向玩家X轴一样的地方
		}
		
		if(m_Dis >= Config.PursueStopLen)
		{
			npcObject.StopMove();
			npcObject.policeCanHit = true;
			// 计算3秒后干掉NPC
			TimeManager.AddTimeBack(new TimeBackHandle(RemoveNpc), 0f, 3f, 1);
		}
	}

	void RemoveNpc(object[] pArgs)
	{
		NPCManager.DeleteNpc(npcObject.NpcId);
	}

	public override void Reset()
	{
		m_InPlayerFront = false;
	}
}
