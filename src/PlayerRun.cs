/*
 * Runs the drift check 25 times a second while a run is active. The component that does this is
 * created lazily on the main camera by the first static call.
 */
using UnityEngine;

public class PlayerRun : MonoBehaviour 
{
	static PlayerRun m_Instance;
	bool m_InRun = false;
	bool m_InOverTake = false;

	static PlayerRun GetInstance()
	{
		if (m_Instance == null) 
		{
			m_Instance = Camera.main.gameObject.AddComponent<PlayerRun>();
			m_Instance.Init();
		}
		return m_Instance;
	}

	public static void StartRun()
	{
		GetInstance().m_InRun = true;
	}

	public static void StopRun()
	{
		GetInstance().m_InRun = false;
	}

	public static void StartOverTake() 
	{
	}

	void Init()
	{
		InvokeRepeating ("DoCheckDrift", 1f, 0.04f);
	}

	void DoCheckDrift()
	{
		// Between StopRun and StartRun the repeating call keeps firing but returns at once.
		if (!m_InRun)
			return;
		if (PlayerManager.GetPlayer() != null)
		{
			PlayerManager.GetPlayer().ReflashPosition();
		}
		PlayerDrift.CheckDrift();
	}

}
