/*
 * Shows one task row and hands out its reward. The factory sets id, a 1-based slot, and calls
 * RefreshTask, which picks the achievement or mission path from TaskMgr's view. Both paths end in
 * one of three states: in progress, finished but unclaimed, or claimed. Each state sets the texts
 * and sprites and whether a click may claim. GetReward, wired in Start, acts only in the finished
 * state. It marks the stage claimed, pays the reward, fires the refresh event and opens the popup.
 */
using UnityEngine;
using System.Collections;

public class TaskUIItem : MonoBehaviour {
	public UISprite BackGround;
	public UILabel TaskCondition;
	public UILabel TaskProgress;
	public UISprite RewardImg;
	public UISprite CanGetReward;
	public UILabel Reward;
	public UIWidget Widget;
	public int id;
	int m_TaskId;
	TaskItem m_Task;
	int m_Index;
	bool m_canReflesh;
	int m_Progress;
	bool m_CanGetReward;


	void Start () 
	{
		UIEventListener.Get(gameObject).onClick = GetReward;
		m_canReflesh = true;
	}

	public void RefreshTask()
	{
		if(TaskMgr.Instance.taskView == TaskView.Achieve)
		{
			RefreshAchieve();
		}
		else if(TaskMgr.Instance.taskView == TaskView.Mission)
		{
			RefreshMission();
		}
	}

	public void RefreshAchieve()
	{
		m_TaskId = TaskMgr.Instance.GetAchieveId(id);
		if(m_TaskId != 0)
		{
			m_Index = 0;
			bool flag = true;
			// Walks the achievement's stages from 0, skipping each one that is met and already
			// claimed. It stops at the first stage that is not yet met, or met but unclaimed.
			while(flag)
			{
				if(TaskMgr.Instance.mapAchieve[m_TaskId].ContainsKey(m_Index))
				{
					m_Task = TaskMgr.Instance.mapAchieve[ m_TaskId][m_Index];
					m_Progress = TaskPro.GetTaskProgress(m_Task,TaskView.Achieve);
					if(m_Progress >= m_Task.Target)
					{
						if(Save.GetAchieveSave().mapAchieveStatus[m_TaskId.ToString()][m_Index.ToString()])
						{
							m_Index ++;
						}
						else
						{
							ShowFinished();
							flag = false;
						}
					}
					else
					{
						ShowDoing();
						flag = false;
					}
				}
				else
				{
					// Past the last stage every stage was claimed, so the last one is shown as
					// claimed. With stages 0 to 2 all claimed, m_Index reaches 3 and stage 2 is
					// shown.
					m_Task = TaskMgr.Instance.mapAchieve[m_TaskId][m_Index-1];
					m_Progress = TaskPro.GetTaskProgress(m_Task,TaskView.Achieve);
					ShowGeted();
					flag = false;
				}
			}
		}
	}

	public void RefreshMission()
	{
		m_TaskId = TaskMgr.Instance.GetMissionId(id.ToString());
		if(m_TaskId != 0)
		{
			// The mission's current stage index comes from the save, and its claimed flag is kept
			// per mission, not per stage.
			m_Index = Save.GetMissionSave().mapDailyMission[m_TaskId.ToString()];
			m_Task = TaskMgr.Instance.mapMission[m_TaskId][m_Index];
			m_Progress = TaskPro.GetTaskProgress(m_Task,TaskView.Mission);
			if(m_Progress >= m_Task.Target)
			{
				if(Save.GetMissionSave().mapMissionStatus[m_TaskId.ToString()])
				{
					ShowGeted();
				}
				else{
					// Progress is capped at the target, so 7 of 5 shows as 5/5.
					m_Progress = m_Task.Target;
					ShowFinished();
				}
			}
			else
			{
				ShowDoing();
			}
		}
	}

	void ShowDoing()
	{
		// These yes/no types have progress Target or 0, so they show as 0/1 or 1/1 instead of the
		// raw numbers.
		if(m_Task.Type == TaskType.LevelWin || m_Task.Type == TaskType.Carlevel || m_Task.Type == TaskType.RiderLevel)
		{
			TaskProgress.text = "0/1";
		}
		else
		{
			TaskProgress.text = m_Progress.ToString() + "/" + m_Task.Target.ToString();
		}
		// The condition text carries the slot id in front, e.g. "2:" plus the condition for slot
		// 2.
		TaskCondition.text = id + ":" + m_Task.Condition;
		RewardImg.gameObject.SetActive( true );
		RewardImg.spriteName = m_Task.SpriteName;
		if(m_Task.moneyType == MoneyType.Coin )
			Reward.text = "金币"+m_Task.Reward.ToString();
		else
			Reward.text = "钻石"+m_Task.Reward.ToString();
		BackGround.spriteName = "ZhengCang";
		CanGetReward.gameObject.SetActive(false);
		m_CanGetReward = false;
	}

	void ShowFinished()
	{
		if(m_Task.Type == TaskType.LevelWin || m_Task.Type == TaskType.Carlevel || m_Task.Type == TaskType.RiderLevel)
		{
			TaskProgress.text = "1/1";
		}
		else
		{
			TaskProgress.text = m_Progress.ToString() + "/" + m_Task.Target.ToString();
		}
		TaskCondition.text = id + ":" + m_Task.Condition;
		RewardImg.gameObject.SetActive (true);
		RewardImg.spriteName = m_Task.SpriteName;
		if(m_Task.moneyType == MoneyType.Coin )
			Reward.text = "金币"+m_Task.Reward.ToString();
		else
			Reward.text = "钻石"+m_Task.Reward.ToString();
		
		BackGround.spriteName = "FaGuang";
		CanGetReward.gameObject.SetActive(true);
		m_CanGetReward = true;
	}

	void ShowGeted()
	{
		if(m_Task.Type == TaskType.LevelWin || m_Task.Type == TaskType.Carlevel || m_Task.Type == TaskType.RiderLevel)
		{
			TaskProgress.text = "1/1";
		}
		else
		{
			// A claimed row shows the target on both sides, whatever the progress is.
			TaskProgress.text = m_Task.Target.ToString() + "/" + m_Task.Target.ToString();
		}
		TaskCondition.text = id + ":" + m_Task.Condition;
		RewardImg.gameObject.SetActive(true);
		RewardImg.spriteName = string.Empty;
		Reward.text = "已领取";
		BackGround.spriteName = "BuKeDian";
		CanGetReward.gameObject.SetActive(false);
		m_CanGetReward = false;
	}

	void GetReward(object o)
	{
		if(!m_CanGetReward)
			return;
			
		if(TaskMgr.Instance.taskView == TaskView.Achieve)
		{
			m_canReflesh = false;
			// The stage is marked claimed before the refresh event, so RefreshAchieve moves this
			// row on to the next stage.
			Save.GetAchieveSave().mapAchieveStatus[m_TaskId.ToString()][m_Index.ToString()] = true;
			int reward = m_Task.Reward;
			// VIP players get double, so a reward of 50 pays 100. The popup applies the same
			// doubling to its text.
			if(Save.GetPlayerData().isVip)
			{
				reward *= 2;
			}
			Save.GetPackData().Earn(m_Task.moneyType, reward);
			Main.GainCurrentAndCoin("领取任务奖励",m_Task.moneyType, reward);
			EventManager.TriggerEvent(EventKey.RefreshAchieve);
			PopUpReward();
		}
		else if(TaskMgr.Instance.taskView == TaskView.Mission )
		{
			Save.GetMissionSave().mapMissionStatus[m_TaskId.ToString()] = true;
			int reward = m_Task.Reward;
			if(Save.GetPlayerData().isVip)
			{
				reward *= 2;
			}
			Save.GetPackData().Earn(m_Task.moneyType, reward);
			Main.GainCurrentAndCoin("领取任务奖励",m_Task.moneyType, reward);
			TaskDispose.UpgradeTasks(1);
			EventManager.TriggerEvent(EventKey.RefreshMission);
			PopUpMissionReward();
		}

	}

	public void PopUpReward()
	{
        string desc = string.Format("X{0}", m_Task.Reward);
		if(Save.GetPlayerData().isVip)
		{
           desc = string.Format("X{0}(VIP加成)", m_Task.Reward * 2);
		}
		UIManager.GetUI<UISinglePopup>().Show(m_Task.ImageId, m_Task.RewardName, desc);
		PlayAlpha();
	}

	public void PopUpMissionReward()
	{
		string desc = string.Format("X{0}", m_Task.Reward);
		if(Save.GetPlayerData().isVip)
		{
			desc = string.Format("X{0}(VIP加成)", m_Task.Reward * 2);
		}
		UIManager.GetUI<UISinglePopup>().RewWardType = 2;
		UIManager.GetUI<UISinglePopup>().Show(m_Task.ImageId, m_Task.RewardName, desc);
	}

	public void PlayScale()
	{

	}

	public void PlayAlpha()
	{
		// Fades the row out, then PlayAlphaBack fades it back in.
		StartCoroutine(PlayAlpha(0.01f,0,PlayAlphaBack,null));
	}

	public void PlayAlphaBack(object[] args)
	{
		StartCoroutine(PlayAlpha(0.01f,1,null,null));
	}

	public IEnumerator PlayAlpha(float animTime,int type,TimerEndHandle callBack, object[] args)
	{
		// Each step changes alpha by 0.1 and waits animTime/100 seconds, which for 0.01 is 0.0001
		// s. That is shorter than a frame, so the fade moves about one step per frame, around ten
		// steps each way.
		float time = animTime/100;
		bool flag =true;
		while(flag)
		{
			if(type == 0)
			{
				if(Widget.alpha > 0f)
				{
					Widget.alpha -= 0.1f;
					yield return new WaitForSeconds(time);
				}
				else
				{
					if(callBack != null)
					{
						callBack(args);
					}
					yield break;
				}
			}
			else
			{
				if(Widget.alpha < 1f)
				{
					m_canReflesh = true;
					Widget.alpha += 0.1f;
					yield return new WaitForSeconds(time);
				}
				else
				{
					if(callBack != null)
					{
						callBack.Invoke(args);
					}
					yield break;
				}
			}
		}
	}
}
