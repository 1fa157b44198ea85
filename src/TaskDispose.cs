/*
 * Static entry points that game code calls to record progress. Each one updates the achievement
 * save and, except UpgradeTasks, the mission save as well, so lifetime and daily totals move
 * together. Flag updates only set keys that already exist, so unknown IDs and levels are ignored
 * without error.
 */
using UnityEngine;

public class TaskDispose : MonoBehaviour 
{
	public static void UpgradeMatchCount(int count = 1)
	{
		Save.GetAchieveSave().matchCount += count;
		Save.GetMissionSave().matchCount += count;
	}

	public static void UpradeWinLevel(int gkId)
	{
		if(Save.GetAchieveSave().mapLevelStaus.ContainsKey(gkId.ToString()))
		{
			// A win on a level with Chapter 0 has no key here and changes nothing.
			Save.GetAchieveSave().mapLevelStaus[gkId.ToString()] = true;
		}
		if(Save.GetMissionSave().mapLevelStaus.ContainsKey(gkId.ToString()))
		{
			Save.GetMissionSave().mapLevelStaus[gkId.ToString()] = true;
		}
	}

	public static void UpgradeDriftDis(float dis)
	{
		// The cast truncates each call's distance, so 3.9 adds 3 and the fraction is not carried
		// over to the next call.
		Save.GetAchieveSave().driftDis += (int)dis;
		Save.GetMissionSave().driftDis += (int)dis;
	}

	public static void UpgradeOverTakes(int count = 1)
	{
		Save.GetAchieveSave().overTakes += count;
		Save.GetMissionSave().overTakes += count;
	}

	//获得星级数目
	public static void UpgradeStars(int count)
	{
		Save.GetAchieveSave().stars += count;
		Save.GetMissionSave().stars += count;
	}

	//金杯数目
	public static void UpgradeBigGolds(int count = 1)
	{
		Save.GetAchieveSave().bigGolds += count;
		Save.GetMissionSave().bigGolds += count;
	}

	//获得数量
	public static void UpgradeCars()
	{
	}

	//获得数量
	public static void UpgradeDrivers()
	{
	}

	public static void UpgradeCarLevel(int carLevel)
	{
		// If either save is missing, neither one is updated.
		if (Save.GetAchieveSave() == null 
		    || Save.GetMissionSave() == null) 
		{
			return;		    
		}


		if (Save.GetAchieveSave().mapCarLevelStaus.ContainsKey(carLevel.ToString()))
		{
			Save.GetAchieveSave().mapCarLevelStaus[carLevel.ToString()] = true;
		}
		if (Save.GetMissionSave().mapCarLevelStaus.ContainsKey(carLevel.ToString()))
		{
			Save.GetMissionSave().mapCarLevelStaus[carLevel.ToString()] = true;
		}
	}

	public static void UpGradeDriverLevel(int driverLevel)
	{
		if (Save.GetAchieveSave() == null 
		    || Save.GetMissionSave() == null) 
		{
			return;		    
		}
		if (Save.GetAchieveSave().mapDriverLevelStatus.ContainsKey(driverLevel.ToString()))
		{
			Save.GetAchieveSave().mapDriverLevelStatus[driverLevel.ToString()] = true;
		}
		if (Save.GetMissionSave().mapDriverLevelStatus.ContainsKey(driverLevel.ToString()))
		{
			Save.GetMissionSave().mapDriverLevelStatus[driverLevel.ToString()] = true;
		}
		Debug.Log("===============");
	}

	public static void UpgradeScore(int score)
	{
		// The value is replaced, not added, so calling with 3 after 5 leaves 3.
		Save.GetAchieveSave().score = score;
		Save.GetMissionSave().score = score;
	}

	//体育竞技
	public static void UpgradeSports(int count = 1)
	{
		Save.GetAchieveSave().sports += count;
		Save.GetMissionSave().sports += count;
	}

	//竞猜抽玩
	public static void UpgradeLotterys(int count = 1)
	{
		Save.GetAchieveSave().lotterys += count;
		Save.GetMissionSave().lotterys += count;
	}

	//邀请好友数
	public static void UpgradeFriends(int count = 1)
	{
		Save.GetAchieveSave().friends += count;
		Save.GetMissionSave().friends += count;
	}

	//完成任务数
	public static void UpgradeTasks(int count = 1)
	{
		// Only the achievement save counts finished tasks; the mission save's tasks counter stays
		// at the 0 set by Clear.
		Save.GetAchieveSave().tasks += count;
	}

	public static void UpgradeUploadVideos(int count = 1)
	{
		Save.GetAchieveSave().uploadVideos += count;
		Save.GetMissionSave().uploadVideos += count;
	}
}
