/*
 * Holds lifetime achievement progress: running counters that TaskDispose adds to, plus flag tables
 * built from the CSV tables. Init zeroes every counter and rebuilds all four flag maps from
 * scratch, so calling it discards any saved progress. mapAchieveStatus uses the same Support
 * filter and the same tier indexes as TaskMgr's achievement table, and
 * TaskMgr.GetAchieveRewardCount indexes the two together.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchieveSaveMgr : SaveBase
{
	//总闯关数
	public int matchCount;
	//总漂移距离
	public int driftDis;
	//总超车数
	public int overTakes;
	//总获星数
	public int stars;
	//获得大金杯数
	public int bigGolds;
	//总获车辆数
	public int cars;
	//总获得车手数
	public int drivers;
	//壹年聚币排行榜1-5名
	public int score;
	//参与体育竞技次数
	public int sports;
	//进入竞猜次数
	public int lotterys;
	//拉动朋友人数
	public int friends;
	//完成的任务数
	public int tasks;
	//上传的段视频数
	public int uploadVideos;
	//通过的关卡
	public Dictionary<string, bool> mapLevelStaus;
	//获得车辆等级任务
	public Dictionary<string, bool> mapCarLevelStaus;
	//获得车手等级任务
	public Dictionary<string, bool> mapDriverLevelStatus;

	/// <summary>
	/// Maps the task ID as a string, then the tier index as a string ("0", "1", ...), to a flag
	/// that starts false. There is one entry per element of the task's TargetA.
	/// </summary>
	public Dictionary<string, Dictionary<string, bool>> mapAchieveStatus;

	public override void Init ()
	{
		base.Init ();
		matchCount = 0;
		driftDis = 0;
		overTakes = 0;
		stars = 0;
		bigGolds = 0;
		cars = 0;
		drivers = 0;
		score = 0;
		sports = 0;
		lotterys = 0;
		friends = 0;
		tasks = 0;
		uploadVideos = 0;
		SetAchieveStatus ();
		SetLevelStatus ();
		SetCarLevelStatus();
		SetDriverStatus();
	}

	public void SetAchieveStatus()
	{
		mapAchieveStatus = new Dictionary<string, Dictionary<string, bool>>();
		foreach (var item in CsvTable<CsvTask>.GetTable()) 
		{
			if(item.Value.Support==0 || item.Value.Support==2)
			{
				// A row with an empty TargetA gets no entry here. TaskMgr.SetAchieve also creates
				// no tiers for such a row, so nothing ever looks it up.
				int len = item.Value.TargetA.Length;
				for (int i = 0; i < len; i++) 
				{
					if(mapAchieveStatus.ContainsKey(item.Value.ID.ToString()))
					{
						mapAchieveStatus[item.Value.ID.ToString()].Add(i.ToString(),false);
					}
					else
					{
						mapAchieveStatus.Add(item.Value.ID.ToString(),new Dictionary<string, bool>());
						mapAchieveStatus[item.Value.ID.ToString()].Add(i.ToString(),false);
					}
				}
			}
		}
	}

	//设置关卡，关卡ID对应关卡表
	public void SetLevelStatus()
	{
		mapLevelStaus = new Dictionary<string, bool>();
		foreach (var item in CsvTable<Level>.GetTable()) 
		{
			// Levels with Chapter 0 are left out, so TaskDispose.UpradeWinLevel ignores wins on
			// them.
			if(item.Value.Chapter !=0)
			{
				mapLevelStaus.Add(item.Value.ID.ToString(), false);
			}
		}
	}

	//设置车辆等级
	public void SetCarLevelStatus()
	{
		mapCarLevelStaus = new Dictionary<string, bool>();
		mapCarLevelStaus.Add(0.ToString(), false);
		mapCarLevelStaus.Add(1.ToString(), false);
		mapCarLevelStaus.Add(2.ToString(), false);
		mapCarLevelStaus.Add(3.ToString(), false);
		mapCarLevelStaus.Add(4.ToString(), false);
	}
	public void SetDriverStatus()
	{
		mapDriverLevelStatus = new Dictionary<string, bool>();
		for (int i = 1; i <= 10; i++)
		{
			mapDriverLevelStatus.Add(i.ToString(), false);
		}
	}
}
