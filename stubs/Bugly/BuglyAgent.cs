// Stand-in for Tencent Bugly (BuglyAgent, LogSeverity), written for this game: logs go to the console, nothing is sent.
using UnityEngine;

public enum LogSeverity { LogInfo, LogWarning }

public static class BuglyAgent
{
	public static void ConfigDebugMode(bool enable) { }

	public static void InitWithAppId(string appId) { Debug.Log("Bugly: init " + appId); }

	public static void EnableExceptionHandler() { }

	public static void PrintLog(LogSeverity level, string message) { Debug.Log("Bugly " + level + ": " + message); }
}
