/*
 * Keeps a list of timers whose callback delays are counted down by a supplied amount each tick.
 * TimeBack holds adds and removals in waiting lists and applies them at the start of ReduceTime.
 * Because of this, callbacks fired during a tick can add or remove timers without changing the
 * list being iterated.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimeBackData
{
	public int repeatCount = 0;
	public float curBackTime = 0;
	public float backTime = 0;
	public object[] backParams = null;
	public TimeBackHandle timeBackHandle = null;

	/// <summary>
	/// Returns true when the entry is finished and should be dropped. For example, backTime 0.5
	/// with repeatCount 3 fires three times, 0.5 apart, after the first delay. A negative
	/// repeatCount is never decremented and fires forever.
	/// </summary>
	public bool FinishTimeBack(float pReduceTime)
	{
		curBackTime -= pReduceTime;
		if(curBackTime > 0){
			return false;
		}
		
		if(timeBackHandle != null) timeBackHandle(backParams);
		
		if(repeatCount >= 0) repeatCount--;
		
		if(repeatCount != 0)
		{
			// The next delay restarts from backTime; any overshoot past zero is not carried over.
			curBackTime = backTime;
			return false;
		}

		backParams = null;
		timeBackHandle = null;
		return true;
	}
}

public class TimeBack
{
	private List<TimeBackData> m_TimeBackList = null;
	private List<TimeBackData> m_WaitRemoveList = null;
	private List<TimeBackData> m_WaitAddList = null;

	public TimeBack(){
		m_TimeBackList = new List<TimeBackData>();
		m_WaitRemoveList = new List<TimeBackData>();
		m_WaitAddList = new List<TimeBackData>();
	}

	public void AddTimeBack(TimeBackHandle pTimeBackHandle, float pStartTime, float pDisTime, int pRepeatCount, params object[] pParams)
	{
		TimeBackData nTimeBackItem = new TimeBackData();
		nTimeBackItem.repeatCount = pRepeatCount;
		// The first firing comes after the start time plus the interval: start 2 with interval 0.5
		// fires at 2.5.
		nTimeBackItem.curBackTime = pDisTime + pStartTime;
		nTimeBackItem.backTime = pDisTime;
		nTimeBackItem.backParams = pParams;
		nTimeBackItem.timeBackHandle = pTimeBackHandle;
		m_WaitAddList.Add(nTimeBackItem);
	}

	public void RemoveOfParent(object pParent)
	{
		// Matches on the delegate's target object, so every timer whose handler is an instance
		// method of pParent is dropped.
		m_WaitAddList.RemoveAll(nTimeBackData => nTimeBackData.timeBackHandle != null && nTimeBackData.timeBackHandle.Target == pParent);
		foreach(TimeBackData nTimeBackData in m_TimeBackList)
		{
			if(nTimeBackData.timeBackHandle != null && nTimeBackData.timeBackHandle.Target == pParent){
				m_WaitRemoveList.Add(nTimeBackData);
			}
		}
	}

	public void RemoveTimeBack(TimeBackHandle pTimeBackHandle)
	{
		// A handle added this frame has not reached the list yet, so it is dropped from the adds.
		m_WaitAddList.RemoveAll(nTimeBackData => nTimeBackData.timeBackHandle == pTimeBackHandle);
		foreach(TimeBackData nTimeBackData in m_TimeBackList)
		{
			if(nTimeBackData.timeBackHandle == pTimeBackHandle){
				m_WaitRemoveList.Add(nTimeBackData);
			}
		}
	}

	public void ReduceTime(float pReduceTime)
	{
		foreach(TimeBackData nTimeBackData in m_WaitRemoveList)
		{
			m_TimeBackList.Remove(nTimeBackData);
		}
		m_WaitRemoveList.Clear();

		foreach(TimeBackData nTimeBackData in m_WaitAddList)
		{
			m_TimeBackList.Add(nTimeBackData);
		}
		m_WaitAddList.Clear();

		foreach(TimeBackData nTideData in m_TimeBackList)
		{
			if(nTideData.FinishTimeBack(pReduceTime)){
				// Finished entries are queued and leave the list at the start of the next tick.
				m_WaitRemoveList.Add(nTideData);
			}
		}
		
	}
}
