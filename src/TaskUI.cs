/*
 * Drives the mission/achievement tabs and their reward badges. A tab click stores the view in
 * TaskMgr, gives its button the _On sprite and fires that view's refresh event. This component
 * also listens to both refresh events to update the badges. Start and OnEnable fire both events,
 * achievements first, so listeners redraw on every show.
 */
using UnityEngine;

public class TaskUI : MonoBehaviour {
	public GameObject MissionBtn;
	public GameObject AchieveBtn;
	public GameObject MissionTips;
	public GameObject AchieveTips;

	void Start () 
	{
		EventManager.RegisterEvent(EventKey.RefreshAchieve, ShowAchieveTips);
		EventManager.RegisterEvent(EventKey.RefreshMission, ShowMissionTips);
		// Assigning onClick replaces any handler already set on the button's listener.
		UIEventListener.Get(MissionBtn).onClick = ShowMission;
		UIEventListener.Get(AchieveBtn).onClick = ShowAchieve;
		EventManager.TriggerEvent(EventKey.RefreshAchieve);
		EventManager.TriggerEvent(EventKey.RefreshMission);
	}

	void OnDestroy()
	{
		EventManager.RemoveEvent(EventKey.RefreshAchieve, ShowAchieveTips);
		EventManager.RemoveEvent(EventKey.RefreshMission, ShowMissionTips);
	}

	void OnEnable()
	{
		// OnEnable only restyles the buttons from the stored view; a view that is neither Achieve
		// nor Mission leaves them as they were.
		if(TaskMgr.Instance.taskView == TaskView.Achieve)
		{
			MissionBtn.GetComponent<UISprite>().spriteName = "FenGeAnNiu";
			AchieveBtn.GetComponent<UISprite>().spriteName = "FenGeAnNiu_On";
		}
		else if(TaskMgr.Instance.taskView == TaskView.Mission)
		{
			MissionBtn.GetComponent<UISprite>().spriteName = "FenGeAnNiu_On";
			AchieveBtn.GetComponent<UISprite>().spriteName = "FenGeAnNiu";
		}
		EventManager.TriggerEvent(EventKey.RefreshAchieve);
		EventManager.TriggerEvent(EventKey.RefreshMission);
	}

	public void ShowAchieve(object o)
	{
		TaskMgr.Instance.taskView = TaskView.Achieve;
		MissionBtn.GetComponent<UISprite>().spriteName = "FenGeAnNiu";
		AchieveBtn.GetComponent<UISprite>().spriteName = "FenGeAnNiu_On";
		EventManager.TriggerEvent(EventKey.RefreshAchieve);
	}

	public void ShowMission(object o)
	{
		TaskMgr.Instance.taskView = TaskView.Mission;
		MissionBtn.GetComponent<UISprite>().spriteName = "FenGeAnNiu_On";
		AchieveBtn.GetComponent<UISprite>().spriteName = "FenGeAnNiu";
		EventManager.TriggerEvent(EventKey.RefreshMission);
	}

	public void ShowAchieveTips(object o)
	{
		int count = TaskMgr.Instance.GetAchieveRewardCount();
		// The badge is hidden at zero claimable rewards and otherwise shows the count, e.g. 3
		// gives the text "3".
		if(count == 0)
		{
			AchieveTips.SetActive(false);
		}
		else
		{
			AchieveTips.SetActive(true);
			UILabel label = AchieveTips.GetComponentInChildren<UILabel>();
			if(label)
			{
				label.text = count.ToString();
			}
		}
	}

	public void ShowMissionTips(object o)
	{
		int count = TaskMgr.Instance.GetMissionRewardCount();
		if(count == 0)
		{
			MissionTips.SetActive(false);
		}
		else
		{
			MissionTips.SetActive(true);
			UILabel label = MissionTips.GetComponentInChildren<UILabel>();
			if(label)
			{
				label.text = count.ToString();
			}
		}
	}
}
