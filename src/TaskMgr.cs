/*
 * Builds every achievement and daily-mission tier from the CsvTask table, keeps a map from row
 * number to task ID for each list, and picks the day's missions. Init must run first: it fills the
 * tables, then numbers the achievement rows, then checks the daily refresh, which reads the
 * mission table. Achievement claim flags come from AchieveSaveMgr, while the daily picks, their
 * claim flags and their row order live in MissionSaveMgr. The reward counters also reorder the row
 * maps so claimable tasks come first, which changes what GetAchieveId and GetMissionId return.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TaskMgr:ManagerBase 
{
	//成就二维表
	private Dictionary<int, Dictionary<int, TaskItem>> m_mapAchieve;
	//每日任务二维表
	private Dictionary<int, Dictionary<int, TaskItem>> m_mapMission;
	//用于刷新的表，成就
	private Dictionary<int, int> m_mapVecToAchieveId;
	//用于保存可克隆的任务
	private TaskItem m_taskItem;
	private TaskView m_taskView;
	private int m_AchieveLen;

	private static TaskMgr m_sInstance = null;

	public static TaskMgr Instance
	{
		// The instance is created on first access, but its tables stay null until Init is called.
		get { if (m_sInstance == null)
				m_sInstance = new TaskMgr();
			return m_sInstance;
		}			
	}

	public override void Init()
	{
		m_mapAchieve = new Dictionary<int, Dictionary<int, TaskItem>>();
		m_mapMission = new Dictionary<int, Dictionary<int, TaskItem>> ();
		m_mapVecToAchieveId = new Dictionary<int, int>();
		m_taskItem = new TaskItem();
		SetTasks ();
		SetVecToAchieve ();
		m_taskView = TaskView.Mission;
		CheckRefreshMission ();
	}

	void SetTasks()
	{
		// This counts every CsvTask row, mission-only rows included, so it can be larger than
		// mapAchieveCount.
		m_AchieveLen = CsvTable<CsvTask>.GetTable().Count;
		foreach (var item in CsvTable<CsvTask>.GetTable()) 
		{
			switch(item.Value.Support)
			{
			// Rows whose Support is not 0, 1 or 2 are ignored.
			case 0:
				//成就
				SetAchieve(item.Value);
				break;
			case 1:
				//每日任务
				SetMission(item.Value);
				break;
			case 2:
				//支持任务
				SetAchieve(item.Value);
				SetMission(item.Value);
				break;
			}
		}
	}

	void SetAchieve(CsvTask task)
	{
		int dataLen = task.TargetA.Length;
		for (int j = 0; j < dataLen; j++)
		{
			// Each clone of the blank template is in effect a fresh TaskItem. All tiers of a task
			// share RewardA's prop ID and amount, differ only in their target, and are keyed by
			// index starting at 0.
			TaskItem taskItem = (TaskItem)m_taskItem.Clone();
			taskItem.SetInfo(task.Condition, task.TargetA[j], task.RewardA[0], task.RewardA[1], (TaskType)task.Type);
			if(m_mapAchieve.ContainsKey(task.ID))
			{
				m_mapAchieve[task.ID].Add(j, taskItem);
			}
			else
			{
				m_mapAchieve.Add(task.ID, new Dictionary<int, TaskItem>());
				m_mapAchieve[task.ID].Add(j, taskItem);
			}
		}
	}

	void SetMission(CsvTask task)
	{
		int dataLen = task.TargetM.Length;
		for (int j = 0; j < dataLen; j++)
		{
			TaskItem taskItem = (TaskItem)m_taskItem.Clone();
			taskItem.SetInfo(task.Condition, task.TargetM[j], task.RewardM[0], task.RewardM[1], (TaskType)task.Type);
			if(m_mapMission.ContainsKey(task.ID))
			{
				m_mapMission[task.ID].Add(j, taskItem);
			}
			else
			{
				m_mapMission.Add(task.ID, new Dictionary<int, TaskItem>());
				m_mapMission[task.ID].Add(j, taskItem);
			}
		}
	}

	void SetVecToAchieve()
	{
		int rowCount = 1;
		foreach (KeyValuePair<int, Dictionary<int, TaskItem>> data in m_mapAchieve) 
		{
			// Rows are numbered from 1 in m_mapAchieve's enumeration order, and keep that order
			// until the first reward count re-sorts them.
			m_mapVecToAchieveId.Add(rowCount, data.Key);
			rowCount++;
		}
	}

	public int mapAchieveCount
	{
		get{return m_mapAchieve.Count;}
	}

	public int AchieveLen
	{
		get{return m_AchieveLen;}
	}

	public int GetAchieveId(int id)
	{
		if (m_mapVecToAchieveId.ContainsKey (id)) 
		{
			return m_mapVecToAchieveId[id];
		}
		// A row number with no mapping returns 0.
		return 0;
	}

	public int GetMissionId(string id)
	{
		if (Save.GetMissionSave().mapVecToMissionId.ContainsKey (id)) 
		{
			return Save.GetMissionSave().mapVecToMissionId [id];
		}
		return 0;
	}

	public Dictionary<int, Dictionary<int, TaskItem>> mapAchieve
	{
		get{ return m_mapAchieve;}
	}

	public Dictionary<int, Dictionary<int, TaskItem>> mapMission
	{
		get {return m_mapMission;}
	}

	public TaskView taskView
	{
		get{return m_taskView;}
		set{m_taskView = value;}
	}

	//统计成就获得奖励数目
	public int GetAchieveRewardCount()
	{
		int currRewardCount = 0;
		int currProgress = 0;
		List<int> rewardKeys = new List<int> ();
		foreach (KeyValuePair<int, Dictionary<int, TaskItem>> data in m_mapAchieve) 
		{
			// Tiers are checked in order, and the scan stops at the first one whose target is not
			// reached. The first reached but unclaimed tier counts its achievement once. Example:
			// targets 10, 50 and 100 with progress 60, tier 0 claimed and tier 1 not, gives a
			// count of 1.
			foreach(KeyValuePair<int, TaskItem>itemData in data.Value)
			{
				currProgress = TaskPro.GetTaskProgress(itemData.Value ,TaskView.Achieve);
				if(currProgress >= itemData.Value.Target)
				{
					// The indexer throws if AchieveSaveMgr was built from a different table, since
					// both maps must share task IDs and tier indexes.
					if (!Save.GetAchieveSave().mapAchieveStatus[data.Key.ToString()][itemData.Key.ToString()]) 
					{
						rewardKeys.Add(data.Key);
						currRewardCount++;
						break;
					}
				}
				else
				{
					break;
				}
			}
		}
		//应该把有可领取的排在前面
		SortAchieve (rewardKeys);
		return currRewardCount;
	}

	//统计可领取任务的数目
	public int GetMissionRewardCount()
	{
		int currRewardCount = 0;
		int currProgress = 0;
		List<string> rewardKeys = new List<string> ();
		//保存每日任务映射的二维表
		foreach (KeyValuePair<string, int> data in Save.GetMissionSave().mapDailyMission) 
		{
			// Each daily entry maps a mission ID string to the index of the tier chosen for it in
			// m_mapMission.
			TaskItem currTaskItem = m_mapMission[Int32.Parse(data.Key)][data.Value];
			currProgress = TaskPro.GetTaskProgress(currTaskItem, TaskView.Mission);
			if(currProgress >= currTaskItem.Target)
			{
				if(!Save.GetMissionSave().mapMissionStatus[data.Key.ToString()])
				{
					currRewardCount++;
					rewardKeys.Add(data.Key);
				}
			}
		}
		//应该把有可领取的排在前面
		SortMission (rewardKeys);
		return currRewardCount;
	}

	public int GetTaskCount()
	{
		// Calling this also reorders both row maps as a side effect.
		return  GetMissionRewardCount() + GetAchieveRewardCount();
	}

	//实际上是保存有可领取的成就奖励KEY
	public void SortAchieve(List<int> rewardKeys)
	{
		List<int> others = new List<int> ();
		foreach (KeyValuePair<int, Dictionary<int, TaskItem>> data in m_mapAchieve)
		{
			if(!rewardKeys.Contains(data.Key) && !others.Contains(data.Key)) 
			{
				others.Add (data.Key);
			}
		}
		// Rows are overwritten from 1 upward with claimable achievements first, so the map still
		// has one row per achievement. Example: achievements 5, 7 and 9 with only 9 claimable
		// gives row 1 → 9, then 5 and 7 in m_mapAchieve order.
		int index = 1;
		//将不可领取成就所在行号映射为可领取行号
		foreach (int reward in rewardKeys) 
		{
			m_mapVecToAchieveId[index] = reward;
			index++;
		}

		//将不可领取成就所在行号映射为可领取行号
		foreach (int otherId in others) 
		{
			m_mapVecToAchieveId[index] = otherId;
			index++;
		}
	}

	//实际上是保存有可领取的每日任务成就奖励KEY
	public void SortMission(List<string> rewardKeys)
	{
		/*每日任务可相同，不用筛选*/
		List<string> others = new List<string> ();
		foreach (KeyValuePair<string, int> data in Save.GetMissionSave().mapDailyMission)
		{
			if(!rewardKeys.Contains(data.Key) && !others.Contains(data.Key)) 
			{
				others.Add (data.Key);
			}
		}
		// Applies the same reordering to the daily picks, stored in MissionSaveMgr under string
		// row keys.
		int index = 1;
		//将不可领取成就所在行号映射为可领取行号
		foreach (string reward in rewardKeys) 
		{
			Save.GetMissionSave().mapVecToMissionId [index.ToString()] = Int32.Parse(reward);
			index++;
		}

		//将不可领取成就所在行号映射为可领取行号
		foreach (string otherId in others) 
		{
			Save.GetMissionSave().mapVecToMissionId [index.ToString()] = Int32.Parse(otherId);
			index++;
		}
	}



	//每日任务刷新
	void CheckRefreshMission()
	{		
		//如果是第一次登陆游戏
		if (Save.GetMissionSave ().firstGame) 
		{
			// On the first run, missions are picked immediately and the flag is cleared, so later
			// starts go through the date check instead.
			SetDailyMission(null);
			Save.GetMissionSave ().firstGame = false;
		} 
		else 
		{
			//获得现在的日期
			DateTime currTime = DateTime.Now;
			DateTime targetTime = Save.GetMissionSave().DateTime;
			TimeSpan span = (currTime - targetTime);
			//没过一天，到现在过去的相对的距12点的秒数值
			if (span.Days < 1)
			{
				// Counts down from a full day by the hours, minutes and seconds elapsed since the
				// saved noon. Example: saved 12:00 and now 15:30 the same day gives 86400 − 12600
				// = 73800 seconds, so the refresh fires at 12:00 the next day.
				int targetSec = 86400 - (span.Hours*3600 + span.Minutes*60 + span.Seconds);
				//没过一天，则添加多少秒的倒计时后刷新
				//设置每日任务
				TimeManager.AddTimeBack(SetDailyMission, 0, targetSec);
			}
			else
			{
				//过了一天，则直接刷新
				SetDailyMission(null);
			}
		}
	}

	/// <summary>
	/// The args parameter is unused; it is there so the method can be passed to
	/// TimeManager.AddTimeBack.
	/// </summary>
	void SetDailyMission(object[] args)
	{
		//清空每日任务保存器
		Save.GetMissionSave ().Clear ();		
		//保存ID，为后期删除做准备
		List<int> missionIDs = new List<int> ();
		// Clear has already wiped the previous picks and counters, so progress restarts at zero
		// for the new set. Every mission ID is a candidate.
		foreach (KeyValuePair<int, Dictionary<int, TaskItem>> item in m_mapMission) 
		{
			missionIDs.Add(item.Key);
		}
		//随机几个不同的，ID
		int[] randN = ProbabilityTool.GetRandN (3, missionIDs.Count);
		for (int i = 0; i < randN.Length; i++) 
		{
			int pos = UnityEngine.Random.Range(0, m_mapMission[missionIDs[randN[i]]].Count-1);
			Save.GetMissionSave().mapDailyMission.Add(missionIDs[randN[i]].ToString(), pos);
			// Row numbers start at 1 in pick order, and every pick starts unclaimed.
			Save.GetMissionSave().mapVecToMissionId.Add((i+1).ToString(), missionIDs[randN[i]]);
			Save.GetMissionSave().mapMissionStatus.Add(missionIDs[randN[i]].ToString(), false);
		}
		DateTime newTime = DateTime.Now;
		// Nothing here schedules the next refresh; that only happens in CheckRefreshMission, which
		// runs only from Init.
		RefreshDateTime (newTime);
		//刷新完成后，移除倒计时监听
		TimeManager.RemoveTimeBack(SetDailyMission);
	}
	
	void RefreshDateTime(DateTime pDateTime)
	{
		int year = pDateTime.Year;
		int month = pDateTime.Month;
		int day = pDateTime.Day;
		// The stored time is noon of the refresh day, not the moment of refresh: refreshes at
		// 09:15 and at 18:40 both store 12:00 of that day. CheckRefreshMission measures elapsed
		// time from this value.
		Save.GetMissionSave().DateTime = DateTime.Parse(year + "-" + month + "-" + day + " 12:00:00");
	}
}
