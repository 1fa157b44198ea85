/*
 * Reads a task's current progress from save data. TaskType picks the counter, and the view picks
 * the achievement or mission save. Most types return a plain count. LevelWin, Carlevel and
 * RiderLevel are yes/no goals looked up by the task's Target as a string key. They give Target
 * when the flag is true and 0 otherwise.
 */
using UnityEngine;

public class TaskPro{

	public static int GetTaskProgress(TaskItem task,TaskView view)
	{
		// Stays 0 for any type with no case below and for missing status keys.
		int progress = 0;
		switch(task.Type)
		{
			// Both views read the same owned-car count, so this progress is not split between
			// achievement and mission.
			case TaskType.Cars:
				if(view == TaskView.Achieve)
				{
					progress = Save.GetCarData().ownCount;
				}
				else
				{
					progress = Save.GetCarData().ownCount;
				}
				break;

			// Coins progress is the bigGolds counter of the chosen save.
			case TaskType.Coins:
				if(view == TaskView.Achieve)
				{
					progress = Save.GetAchieveSave().bigGolds;
				}
				else
				{
					progress = Save.GetMissionSave ().bigGolds;
				}
				break;

			case TaskType.Draw:
				if(view == TaskView.Achieve)
				{
					progress = Save.GetAchieveSave ().lotterys;
				}
				else
				{
					progress = Save.GetMissionSave().lotterys;
				}
				break;

			case TaskType.Drift:
				if(view == TaskView.Achieve)
				{
					progress = Save.GetAchieveSave ().driftDis;
				}
				else
				{
					progress = Save.GetMissionSave().driftDis;
				}
				break;

			case TaskType.Friends:
				if(view == TaskView.Achieve)
				{
					progress = Save.GetAchieveSave().friends;
				}
				else
				{
					progress = Save.GetMissionSave().friends;
				}
				break;

			// With Target 5 the key is "5". A true flag gives progress 5, which meets the target
			// exactly. A false flag or a missing key leaves 0, which falls short unless Target is
			// 0.
			case TaskType.LevelWin:
				if(view == TaskView.Achieve)
				{
					if(Save.GetAchieveSave().mapLevelStaus.ContainsKey(task.Target.ToString()))
					{
						if(Save.GetAchieveSave().mapLevelStaus[task.Target.ToString()])
						{
							progress = task.Target;
						}
						else
						{
							progress = 0;
						}
					}
				}
				else if(Save.GetMissionSave().mapLevelStaus.ContainsKey(task.Target.ToString()))
				{
					// The mission branch checks the same key in the mission save.
					if(Save.GetMissionSave().mapLevelStaus[task.Target.ToString()])
					{
						progress = task.Target;
					}
					else
					{
						progress = 0;
					}
				}
				break;

			case TaskType.OverTake:
				if(view == TaskView.Achieve)
				{
					progress = Save.GetAchieveSave().overTakes;
				}
				else
				{
					progress = Save.GetMissionSave().overTakes;
				}
				break;

			// Same yes/no lookup as LevelWin, against the car-level status map.
			case TaskType.Carlevel:
				if(view == TaskView.Achieve)
				{
					if(Save.GetAchieveSave().mapCarLevelStaus.ContainsKey(task.Target.ToString()))
					{
						if(Save.GetAchieveSave().mapCarLevelStaus[task.Target.ToString()])
						{
							progress = task.Target;
						}
						else
						{
							progress = 0;
						}
					}
				}
				else if(Save.GetMissionSave().mapCarLevelStaus.ContainsKey(task.Target.ToString()))
				{
					if(Save.GetMissionSave().mapCarLevelStaus[task.Target.ToString()])
					{
						progress = task.Target;
					}
					else
					{
						progress = 0;
					}
				}
				break;

			// Same yes/no lookup, against the driver-level status map.
			case TaskType.RiderLevel:
				if(view == TaskView.Achieve)
				{
					if(Save.GetAchieveSave().mapDriverLevelStatus.ContainsKey(task.Target.ToString()))
					{
						if(Save.GetAchieveSave().mapDriverLevelStatus[task.Target.ToString()])
						{
							progress = task.Target;
						}
						else
						{
							progress = 0;
						}
					}
				}
				else if(Save.GetMissionSave().mapDriverLevelStatus.ContainsKey(task.Target.ToString()))
				{
					if(Save.GetMissionSave().mapDriverLevelStatus[task.Target.ToString()])
					{
						progress = task.Target;
					}
					else
					{
						progress = 0;
					}
				}
				break;

			// Both views read the owned count from the girl data.
			case TaskType.Riders:
				if(view == TaskView.Achieve)
				{
					progress = Save.GetGirlData().ownCount;
				}
				else
				{
					progress = Save.GetGirlData().ownCount;
				}
				break;

			case TaskType.Scores:
				if(view == TaskView.Achieve)
				{
					progress = Save.GetAchieveSave().score;
				}
				else
				{
					progress = Save.GetMissionSave().score;
				}
				break;

			case TaskType.SportsWin:
				if(view == TaskView.Achieve)
				{
					progress = Save.GetAchieveSave().sports;
				}
				else
				{
					progress = Save.GetMissionSave().sports;
				}
				break;

			case TaskType.Stars:
				if(view == TaskView.Achieve)
				{
					progress = Save.GetAchieveSave().stars;
				}
				else
				{
					progress = Save.GetMissionSave().stars;
				}
				break;

			case TaskType.Tasks:
				if(view == TaskView.Achieve)
				{
					progress = Save.GetAchieveSave().tasks;
				}
				else
				{
					progress = Save.GetMissionSave().tasks;
				}
				break;

			case TaskType.Upload:
				if(view == TaskView.Achieve)
				{
					progress = Save.GetAchieveSave().uploadVideos;
				}
				else
				{
					progress = Save.GetMissionSave().uploadVideos;
				}
				break;

			// Wins are counted from matchCount in the chosen save.
			case TaskType.Wins:
				if(view == TaskView.Achieve)
				{
					progress = Save.GetAchieveSave().matchCount;
				}
				else
				{
					progress = Save.GetMissionSave().matchCount;
				}
				break;
		}
		return progress;
    }

}
