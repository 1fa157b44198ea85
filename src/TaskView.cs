using UnityEngine;

/// <summary>
/// 任务界面类型
/// </summary>
public enum TaskView
{
	/// <summary>
	/// Starts at 1; 0 is not a member.
	/// </summary>
	Achieve = 1,
	Mission = 2
}
