/*
 * Static logger that prints only messages tagged for the current user or for All. The args are
 * joined without separators and sent to Debug.Log, LogWarning or LogError for level 0, 1 or 2.
 */
using UnityEngine;

public class ToolLog
{
	private static ToolLog m_Instance = new ToolLog();
	
	public static void Log(LogUser pLogUser, params object[] pArgs)
	{
		m_Instance.DoLog(0, pLogUser, pArgs);
	}
	
	public static void LogWarning(LogUser pLogUser, params object[] pArgs)
	{
		m_Instance.DoLog(1, pLogUser, pArgs);
	}
	
	public static void LogError(LogUser pLogUser, params object[] pArgs)
	{
		m_Instance.DoLog(2, pLogUser, pArgs);
	}
	
	/// <summary>
	/// Fixed at construction; messages from other users are dropped unless either side is All.
	/// </summary>
	private LogUser m_CurUser = LogUser.YCK;
	
	private void DoLog(int pLogType, LogUser pLogUser, object[] pArgs)
	{
		if(InUser(pLogUser) == false) return;
		
		string nLogMsg = string.Empty;
		// Each object is appended through its string form, so ("x=", 3) prints "x=3".
		foreach(object nObject in pArgs){
			nLogMsg += nObject;
		}
		
		switch(pLogType){
			case 0 :
				Debug.Log(nLogMsg);
				break;
			case 1 :
				Debug.LogWarning(nLogMsg);
				break;
			case 2 :
				Debug.LogError(nLogMsg);
				break;
			default :
				Debug.Log("NotDefine:" + nLogMsg);
				break;
		}
	}
	
	private bool InUser(LogUser pLogUser)
	{
		if(m_CurUser == LogUser.All || pLogUser == LogUser.All) return true;
		return pLogUser == m_CurUser;
	}
}
