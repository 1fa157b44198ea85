/*
 * Holds daily-mission progress: the same counters and level flags as the achievement save, plus
 * the day's chosen missions, their claim flags and the order their rows are shown in.
 * TaskMgr.SetDailyMission calls Clear at every daily refresh, so these counters measure progress
 * since the last refresh only. firstGame and DateTime are not touched by Clear, so they carry
 * across refreshes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MissionSaveMgr : SaveBase 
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
	//每日任务
	public Dictionary<string, bool> mapMissionStatus;
	//刷新后每日任务二维表
	public Dictionary<string, int> mapDailyMission;
	//每日任务映射到csv表二维表
	public Dictionary<string, int> mapVecToMissionId;
	//是否第一次进入游戏
	public bool firstGame;
	//游戏刷新时间
	public DateTime DateTime;

	public override void Init ()
	{
		base.Init ();
		// Init clears and then sets firstGame, so the next TaskMgr.CheckRefreshMission picks
		// missions at once instead of starting a countdown.
		Clear ();
		firstGame = true;
	}

	public void Clear()
	{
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
		// All three mission maps start empty here; TaskMgr.SetDailyMission fills them right after
		// calling Clear.
		mapMissionStatus = new Dictionary<string, bool> ();
		mapDailyMission = new Dictionary<string, int> ();
		mapVecToMissionId = new Dictionary<string, int> ();
		mapLevelStaus = new Dictionary<string, bool>();
		foreach (var item in CsvTable<Level>.GetTable()) 
		{
			if(item.Value.Chapter !=0)
			{
				mapLevelStaus.Add(item.Value.ID.ToString(), false);
			}
		}
		SetCarLevelStatus();
		SetDriverStatus();
	}

	//设置车辆等级
	public void SetCarLevelStatus()
	{
		// The keys are "0" through "4", so TaskDispose.UpgradeCarLevel ignores any other level.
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
