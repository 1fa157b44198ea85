/*
 * Static cache of the current opponent's car id, top speed, acceleration and name, filled by
 * ResetActor from ContestGlobal's enemy. The values stay zero or null until ResetActor runs, and
 * only actorCarId can be overwritten afterwards.
 */
using UnityEngine;

/// <summary>
/// 对手使用资源（车辆）类
/// </summary>
public class NPCActor {

	private static int m_ActorCarId; // 车辆ID
	private static int m_ActorMaxSpeed; //最大速度
	private static int m_Acc; // 加速度
	private static string m_RacerName; // 对手名称

    public static void ResetActor(){
		m_Acc = ContestGlobal.Instance.GetEnemy().acc;
		m_ActorMaxSpeed = ContestGlobal.Instance.GetEnemy().ms;
		m_ActorCarId = ContestGlobal.Instance.GetEnemy().carId;
		m_RacerName = ContestGlobal.Instance.GetEnemy().racerName;
	}



	public static int actorCarId{
		get{ return m_ActorCarId;}
		set{ m_ActorCarId = value;}
	}

	public static int actorMaxSpeed{
		get{ return m_ActorMaxSpeed;}
	}

	public static int actorAcc{
		get{return m_Acc;}
	}

	public static string racerName{
		get{return m_RacerName;}
	}
}
