/*
 * Holds one StoryObject per row of the Story table and passes game events on to them. Most
 * notifications go to every story, while the UI and main-screen ones stop at the first story that
 * reacts. A separate list of stories whose conditions currently fit is kept for RefreshCondition.
 * The static InStory flag is set by TryMarkStoryGK when a story fits the stage and cleared by
 * StartGame; SectionMgr reads it to block prop creation.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class StoryManager : ManagerBase
{

	public static StoryManager Instance = new StoryManager();
	private static bool m_InStory = false;
	public static bool InStory
	{
		get { return m_InStory; }
		set { m_InStory = value; }
	}

	private Dictionary<int, StoryObject> m_StoryObjDict;
	private List<StoryObject> m_FitStoryList;
	
	private bool m_HasGuide;

	public override void Init()
	{
		base.Init();
		// Stories are keyed by their ID column, so rows sharing an ID leave only the last one
		// seen.
		m_StoryObjDict = new Dictionary<int, StoryObject>();
		m_FitStoryList = new List<StoryObject>();

		Dictionary<int, Story> dictStory = CsvTable<Story>.GetTable();
		Dictionary<int, Story>.Enumerator enumerator = dictStory.GetEnumerator();
		while (enumerator.MoveNext())
		{
			m_StoryObjDict[enumerator.Current.Value.ID] = new StoryObject(enumerator.Current.Value);
		}
	}



	public static StoryObject GetStoryObject(int pStoryId)
	{
		// An unknown id gives null rather than an exception.
		StoryObject retObj = null;
		Instance.m_StoryObjDict.TryGetValue(pStoryId, out retObj);

		return retObj;
	}

	public static void ActiveStory(int pStoryId)
	{
		// When the id has no story, StoryPlayer is ended instead.
		StoryObject pObj = GetStoryObject(pStoryId);
		if (pObj != null) {
			pObj.ActiveStory();
		} else {
			StoryPlayer.instance.End();
		}
	}

	/// <summary>
	/// Finishes the running action, one per call: the index is not checked (several callers pass 0
	/// for whichever action runs); the value goes on to the action's TryFinish (an answer's askId).
	/// </summary>
	public static void FinishAction(int pStoryId, int pActionid = 0, int pValue = 0)
	{
		StoryObject pObj = null;
		if (!Instance.m_StoryObjDict.TryGetValue(pStoryId, out pObj))
		{
			Debug.LogError("can not find StoryObj of " + pStoryId);
			return;
		}

		pObj.FinishOneAction(-1, pValue);
	}

	/// <summary>
	/// Overload that reads the story id and action index from the action itself.
	/// </summary>
	public static void FinishAction(ActionBase pAction, int pValue = 0)
	{
		FinishAction(pAction.storyId, pAction.actionIndex, pValue);
	}

	/// <summary>
	/// Returns the first story that contains the action, or -1. With several matches, which one
	/// wins depends on the dictionary's enumeration order.
	/// </summary>
	public static int FindStoryId(int actionId) {
		Dictionary<int, StoryObject>.ValueCollection.Enumerator enumerator = Instance.m_StoryObjDict.Values.GetEnumerator();
		while (enumerator.MoveNext())
		{
			if(enumerator.Current.IsStoryContainsAction(actionId)) return enumerator.Current.StoryId;
		}

		return -1;
	}

	/// <summary>
	/// Returns true once a story handles the opened UI, and later stories are not told about it;
	/// NoticeUIClose works the same way for closing.
	/// </summary>
	public static bool NoticeUIShow(string pUIName)
	{
		if (string.IsNullOrEmpty(pUIName))
		{
			return false;
		}

		Dictionary<int, StoryObject>.ValueCollection.Enumerator enumerator = Instance.m_StoryObjDict.Values.GetEnumerator();
		while (enumerator.MoveNext())
		{
			if (enumerator.Current.OpenUI(pUIName))
			{
				return true;
			}
		}

		return false;
	}

	public static bool NoticeUIClose(string pUIName)
	{
		if (string.IsNullOrEmpty(pUIName))
		{
			return false;
		}
		
		Dictionary<int, StoryObject>.ValueCollection.Enumerator enumerator = Instance.m_StoryObjDict.Values.GetEnumerator();
		while (enumerator.MoveNext())
		{
			if (enumerator.Current.CloseUI(pUIName))
			{
				return true;
			}
		}
		
		return false;
	}

	public static void FailGK()
	{

	}

	public static void UseCarInGK(int pCarId, int pGKId)
	{

	}

	public static void RemainTime(float pTime)
	{

	}

	public static void AddToPrepareActive(int pStoryId) 
	{

	}

	public static void OverStory(int pStoryId)
	{
		StoryObject pObj = null;
		if (!Instance.m_StoryObjDict.TryGetValue(pStoryId, out pObj))
		{
			Debug.LogError("can not find StoryObj of " + pStoryId);
			return;
		}

		pObj.OverSotry();
	}



	/// <summary>
	/// Gives every story a chance to activate, passing false.
	/// </summary>
	public static void StartActiveStory()
	{
		Dictionary<int, StoryObject>.ValueCollection.Enumerator enumerator = Instance.m_StoryObjDict.Values.GetEnumerator();
		while (enumerator.MoveNext())
		{
			enumerator.Current.StartActiveStory(false);
		}
	}

	public static void NoticeEnterGK(int pGKId)
	{
		Dictionary<int, StoryObject>.ValueCollection.Enumerator enumerator = Instance.m_StoryObjDict.Values.GetEnumerator();
		while (enumerator.MoveNext())
		{
			enumerator.Current.EnterGK(pGKId);
		}
	}

	public static void NoticeStopGK(int pGKId)
	{
		Dictionary<int, StoryObject>.ValueCollection.Enumerator enumerator = Instance.m_StoryObjDict.Values.GetEnumerator();
		while (enumerator.MoveNext())
		{
			enumerator.Current.StopGK(pGKId);
		}
	}

	public static void NoticeStoryGK(int pGKId)
	{
		Dictionary<int, StoryObject>.ValueCollection.Enumerator enumerator = Instance.m_StoryObjDict.Values.GetEnumerator();
		while (enumerator.MoveNext())
		{
			enumerator.Current.EnterStoryGK(pGKId);
		}
	}

	/// <summary>
	/// Only the exact name "UIMain" counts.
	/// </summary>
	public static bool isSpecialUi(string pUIName){
		if(pUIName.Equals("UIMain")){
			return true;
		}

		return false;
	}

	/// <summary>
	/// Any other UI is ignored. For UIMain, the first story that reacts ends the search.
	/// </summary>
	public static bool NoticeEnterMainUi(string pUIName, int pGKId) {
		if (!isSpecialUi(pUIName))
		{
			return false;
		}
		
		Dictionary<int, StoryObject>.ValueCollection.Enumerator enumerator = Instance.m_StoryObjDict.Values.GetEnumerator();
		while (enumerator.MoveNext())
		{
			if(enumerator.Current.EnterMainUi(pUIName, pGKId))
			{
				return true;
			}
		}
		
		return false;
	}


	// story running
	public bool IsHaveStoryRunning() {
		// A story counts as running only when it both fits its story type and is active.
		foreach (var pair in m_StoryObjDict)
		{
			bool isTheStoryRunning = isRunningTheStory(pair.Value.StoryId);
			if(isTheStoryRunning == true) {
				return true;
			}
		}

		return false;
	}

	public static bool isRunningTheStory(int idStory) {
		StoryObject singleStoryObject = GetStoryObject(idStory);
		if(null == singleStoryObject) {
			return false;
		}
		return GetStoryObject(idStory).FitStoryType && GetStoryObject(idStory).IsActive;
	}


	/// <summary>
	/// The list holds each story at most once, and RefreshCondition walks it in the order stories
	/// were added.
	/// </summary>
	public static void AddFitStory(StoryObject pStoryObject)
	{
		if(Instance.m_FitStoryList.Contains(pStoryObject))
		{
			return;
		}

		Instance.m_FitStoryList.Add(pStoryObject);
	}

	public static void RemoveFitStory(StoryObject pStoryObject)
	{
		if (!Instance.m_FitStoryList.Contains(pStoryObject))
		{
			return;
		}

		Instance.m_FitStoryList.Remove(pStoryObject);
	}

	public static void RefreshCondition()
	{
		for (int i = 0; i < Instance.m_FitStoryList.Count; i++)
		{
			Instance.m_FitStoryList[i].RefreshCondition();
		}
	}

	/// <summary>
	/// Calls TouchBuff once on every story.
	/// </summary>
	public static void TouchStoryManual() {
		Dictionary<int, StoryObject>.ValueCollection.Enumerator enumerator = Instance.m_StoryObjDict.Values.GetEnumerator();
		while (enumerator.MoveNext())
		{
			enumerator.Current.TouchBuff();
		}

	}

	public static bool hasGuide 
	{
		get { return Instance.m_HasGuide; }
		set { Instance.m_HasGuide = value; }
	}
	
	/// <summary>
	/// Clears InStory first, so a stage that no story fits leaves it false. The first fitting story
	/// sets it and ends the search.
	/// </summary>
	public static bool TryMarkStoryGK(int pGKId)
	{
		InStory = false;
		Dictionary<int, StoryObject>.ValueCollection.Enumerator enumerator = Instance.m_StoryObjDict.Values.GetEnumerator();
		while (enumerator.MoveNext())
		{
			if (enumerator.Current.FitStoryGK(pGKId))
			{
				InStory = true;
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Does nothing unless TryMarkStoryGK marked a story stage. Otherwise it clears the flag,
	/// lowers SceneLoad's straight count, starts the countdown with false and prepares SceneLoad's
	/// notices.
	/// </summary>
	public static void StartGame()
	{
		if (!m_InStory)
		{
			return;
		}

		m_InStory = false;
		SceneLoad.Instance.LessStraightCount();
		GKManager.StartCountDown(false);
		SceneLoad.PrepareReNotice();
	}

}
