/*
 * Builds and switches the two task lists in answer to the RefreshAchieve and RefreshMission
 * events. The first show of a list instantiates its rows from the Item prefab into its grid. Later
 * shows reactivate and refresh the kept rows, and showing one list hides the other. Clear destroys
 * every row, so the next show builds them again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TaskItemFatory : MonoBehaviour {
	public UIGrid GridAchieve;
	public UIGrid GridMission;
	public UIPanel Panel;
	public UIScrollView ScrollView;
	int m_MissionCount;
	int m_AchieveCount;
	List<GameObject> m_AchieveList;
	List<GameObject> m_MissionList;
	bool isDrag;

	void Awake () 
	{
		Init();
		EventManager.RegisterEvent(EventKey.RefreshAchieve, ShowAchieve);
		EventManager.RegisterEvent(EventKey.RefreshMission, ShowMission);
	}

	void OnDestroy()
	{
		EventManager.RemoveEvent(EventKey.RefreshAchieve, ShowAchieve);
		EventManager.RemoveEvent(EventKey.RefreshMission, ShowMission);
	}

	void Init()
	{
		// The achievement row count comes from TaskMgr; the mission list always gets three rows.
		m_AchieveCount = TaskMgr.Instance.mapAchieveCount;
		m_MissionCount = 3;
		m_AchieveList = new List<GameObject>();
		m_MissionList = new List<GameObject>();
		ScrollView.onDragFinished = OnDragFinish;
	}

	public void ShowAchieve(object agrs)
	{
		ResetPanel();
		CloseMissionList();
		if(m_AchieveList.Count > 0)
		{
			OpenAchieveList();
		}
		else
		{
			CreateItem(m_AchieveCount,m_AchieveList,GridAchieve);
		}
	}

	public void ShowMission(object agrs)
	{
		// Waits while a drag is in progress, then resets the panel.
		StartCoroutine(DragTriggerFinish());
		CloseAchieveList();
		if(m_MissionList.Count > 0)
		{
			OpenMissionList();
		}
		else
		{
			CreateItem(m_MissionCount,m_MissionList,GridMission);
		}
	}

	void CreateItem(int len,List<GameObject> list,UIGrid grid)
	{
		for(int i=0; i<len; i++)
		{
			GameObject obj = Instantiate(Resources.Load("UINew/PlayerInfo/Item")) as GameObject;
			obj.transform.parent = grid.transform;
			obj.transform.localScale = Vector3.one;
			list.Add(obj);

			TaskUIItem uiItem = obj.GetComponent<TaskUIItem>();
			// Row ids are 1-based slots, so i 0 gives id 1. RefreshTask reads TaskMgr's current
			// view, so that view must be set before the event fires.
			uiItem.id = i + 1;
			uiItem.RefreshTask();
		}
		grid.repositionNow = true;
	}

	void CloseMissionList()
	{
		foreach(GameObject item in m_MissionList)
		{
			item.SetActive(false);
		}
	}

	void CloseAchieveList()
	{
		foreach(GameObject item in m_AchieveList)
		{
			item.SetActive(false);
		}
	}

	void OpenMissionList()
	{
		foreach(GameObject item in m_MissionList)
		{
			item.SetActive(true);
			TaskUIItem uiItem = item.GetComponent<TaskUIItem>();
			uiItem.RefreshTask();
			GridMission.repositionNow = true;
		}
	}

	void OpenAchieveList()
	{
		foreach(GameObject item in m_AchieveList)
		{
			item.SetActive(true);
			TaskUIItem uiItem = item.GetComponent<TaskUIItem>();
			uiItem.RefreshTask();
			GridAchieve.repositionNow = true;
		}
	}

	public void Clear()
	{
		while(m_AchieveList.Count > 0)
		{
			Destroy(m_AchieveList[0]);
			m_AchieveList.RemoveAt(0);
		}

		while(m_MissionList.Count > 0)
		{
			Destroy(m_MissionList[0]);
			m_MissionList.RemoveAt(0);
		}
	}

	void ResetPanel()
	{
		// The panel is moved back to y -29 with clip offset (0,-6) only when it has been scrolled
		// away from that y.
		if(Panel.transform.localPosition.y != -29f)
		{
			Panel.clipOffset = new Vector2(0f,-6f);
			Panel.transform.localPosition = new Vector3(230f,-29f,0f);
		}
	}

	IEnumerator DragTriggerFinish()
	{
		// Waits one frame at a time while isDrag is true; OnDragFinish clears it when ScrollView
		// reports the drag done.
		while(isDrag)
		{
			yield return null;
		}
		ResetPanel();
	}

	void OnDragFinish()
	{
		isDrag = false;
	}
}
