/*
 * Calls the stored reduce-time handler every 0.01 seconds, starting one second after Start, and
 * always passes 0.01 as the elapsed time. The handler must be set before that first call.
 */
using UnityEngine;

public class TimeRun : MonoBehaviour
{
	const float REDUCE_TIME = 0.01f;
	ReduceTimeHandle m_ReduceTimeHandle = null;

	void Start()
	{
		InvokeRepeating("DoReduceTime", 1, REDUCE_TIME);
	}
	
	void DoReduceTime()
	{
		m_ReduceTimeHandle(REDUCE_TIME);
	}

	public void SetReduceTimeHandle(ReduceTimeHandle pReduceTimeHandle)
	{
		m_ReduceTimeHandle = pReduceTimeHandle;
	}
}
