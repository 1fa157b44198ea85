/*
 * Singleton facade over one TimeBack, whose static methods forward to it. Init must run before any
 * timer call, because it creates the TimeBack and a hidden TimeRun object. That object's repeating
 * tick drives TimeBack.ReduceTime.
 */
using UnityEngine;

public class TimeManager : ManagerBase
{
	public readonly static TimeManager Instance = new TimeManager();

	/// <summary>
	/// 添加定时触发事件
	/// </summary>
	/// <param name="pTimeBackHandle">触发时间</param>
	/// <param name="pStartTime">开始时间</param>
	/// <param name="pDisTime">触发间隔</param>
	/// <param name="pRepeatCount">重复次数(-1:不限制,1:只触发1次)</param>
	/// <param name="pParams">触发事件回传参数</param>
	public static void AddTimeBack(TimeBackHandle pTimeBackHandle, float pStartTime = 0, float pDisTime = 0, int pRepeatCount = 1, params object[] pParams)
	{
		// With the default arguments, a timer fires once, on the first tick that processes it.
		Instance.m_TimeBack.AddTimeBack(pTimeBackHandle, pStartTime, pDisTime, pRepeatCount, pParams);
	}

	public static void RemoveTimeBack(TimeBackHandle pTimeBackHandle)
	{
		Instance.m_TimeBack.RemoveTimeBack(pTimeBackHandle);
	}

	public static void RemoveOfParent(object pParent)
	{
		Instance.m_TimeBack.RemoveOfParent(pParent);
	}

	TimeBack m_TimeBack = null;
	public override void Init()
	{
		m_TimeBack = new TimeBack();
		GameObject nTimeMaker = new GameObject("TimeRun");
		TimeRun nTimeRun = nTimeMaker.AddComponent<TimeRun>();
		nTimeRun.SetReduceTimeHandle(m_TimeBack.ReduceTime);
		// HideInHierarchy only hides the object in the editor hierarchy; it still runs.
		nTimeMaker.hideFlags = HideFlags.HideInHierarchy;
	}
}
