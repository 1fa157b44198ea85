using UnityEngine;

/// <summary>
/// 崩溃时间类型
/// </summary>
/// 
public enum RaceTimeType
{
	/// <summary>
	/// CountDown is 0 and is the default.
	/// </summary>
	CountDown = 0,
	Timer = 1
}
