/*
 * Builds and serves the ordered list of road sections that make up a track, and switches the game
 * into and out of a timed special stretch. SetSectionData expands a track's roads into UseSection
 * entries and loads light maps for their scenes. GetNextSectionData then walks that list by a
 * caller-held index that wraps around, resolving each entry to SectionData loaded once from a JSON
 * resource. EnterSpecial swaps in a second list, taken from the section group of the road just
 * behind the player, which GetNextSpecialSection walks the same way until LevelSpecial restores
 * normal play. All state lives on the static Instance, to which the static wrappers forward.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class SectionMgr : ManagerBase
{

	public readonly static SectionMgr Instance = new SectionMgr();

	/// <summary>
	/// The index is passed by ref and comes back one past the value passed in, so repeated calls
	/// step through the list. With pStraight, non-straight entries are skipped when choosing the
	/// returned data, but the index still advances by exactly one.
	/// </summary>
	public static SectionData GetNextSectionData(ref int pSectionIndex, bool pNeedUseSection = false, bool pStraight = false)
	{
		return Instance._GetNextSectionData(ref pSectionIndex, pNeedUseSection, pStraight);
	}

	/// <summary>
	/// The special list is assigned only by EnterSpecial, from the section group of the road behind
	/// the player.
	/// </summary>
	public static SectionData GetNextSpecialSection(ref int pSectionIndex, bool pNeedUseSection = false, bool pStraight = false)
	{
		return Instance._GetNextSpecialSection(ref pSectionIndex, pNeedUseSection, pStraight);
	}


	public static Transform CreateSectionRoot(Transform pLastPoint)
	{
		return Instance._CreateSectionRoot(pLastPoint);
	}

	public static void SetSectionData(Track pTrack)
	{
		Instance._SetNormalSection(pTrack);
	}

	public static void RebackRoadPath(GameObject pGameObject)
	{
		Instance._RebackRoadPath(pGameObject);
	}

	public static void ClearSection()
	{
		Instance._ClearSection();
	}

	public static void EnterSpecial(SpecialEventType pSpecialEventType)
	{
		Instance._EnterSpecial(pSpecialEventType);
	}

	public static void LevelSpecial()
	{
		Instance._LevelSpecial(null);
	}


	public static void ReduceSpecialTime()
	{

	}

	/// <summary>
	/// Stores the car's current x and z as an origin for GetResetPoint; y is not recorded.
	/// </summary>
	public static void MarkResetPoint()
	{
		Instance.m_ResetX = PlayerManager.GetPlayer().CarModel.transform.position.x;
		Instance.m_ResetZ = PlayerManager.GetPlayer().CarModel.transform.position.z;
	}

	/// <summary>
	/// Shifts a position so it is relative to the marked point on x and z only. Example: with a
	/// mark of x 500, z 1200, the position (520, 3, 1250) becomes (20, 3, 50).
	/// </summary>
	public static Vector3 GetResetPoint(Vector3 pPosition)
	{
		Vector3 result = pPosition;
		result.x -= Instance.m_ResetX;
		result.z -= Instance.m_ResetZ;
		return result;
	}


	private Transform m_SectionRoot;

	private List<UseSection> m_UseSectionList;
	private Dictionary<string, SectionData> m_SectionDataDict;
	private List<int> m_NoramlRoadIdList;

	private List<UseSection> m_SpecialUseSectionList;
	
	private bool m_InSpecial;

	private SpecialEventType m_SpecialEventType;

	private float m_ResetX;
	private float m_ResetZ;

	public static bool inSpecial 
	{
		get { return Instance.m_InSpecial; }
	}

	/// <summary>
	/// Being in a story blocks props first. Outside a special stretch props are allowed; inside one
	/// they are allowed only when it is the Coin kind.
	/// </summary>
	public static bool canCreateProp 
	{
		get 
		{ 
			if (StoryManager.InStory)
			{
				return false;
			}

			if (!Instance.m_InSpecial)
			{
				return true;
			}

			return Instance.m_SpecialEventType == SpecialEventType.Coin;
		}
	}

	/// <summary>
	/// Creates the scene root for section objects and loads the section dictionary. Calling it
	/// again replaces every list, dropping any track already set.
	/// </summary>
	public override void Init()
	{
		m_SectionRoot = new GameObject("SectionRoot").transform;
		m_UseSectionList = new List<UseSection>();
		m_SectionDataDict = new Dictionary<string, SectionData>();
		m_NoramlRoadIdList = new List<int>();

		LoadAllSections();
	}


	private void _SetNormalSection(Track pTrack)
	{
		// Initialises on demand, so a track can be set even if Init has not run yet.
		if (m_UseSectionList == null)
		{
			Init();
		}

		m_NoramlRoadIdList.Clear();

		_DoSetSection(pTrack, m_UseSectionList, m_NoramlRoadIdList);

		_SetMappingData(m_NoramlRoadIdList);
	}

	/// <summary>
	/// Each UseRoad becomes roadCount consecutive entries that share its road id, name and event,
	/// and only the first of them copies isRoadModel. Example: roads A×2 and B×1 give A, A, B, with
	/// isRoadModel copied onto the first A and onto B. A road whose row is missing from the Road
	/// table is skipped entirely. pRoadIdList receives each id once, in first-seen order.
	/// </summary>
	private void _DoSetSection(Track pTrack, List<UseSection> pUseSectionList, List<int> pRoadIdList)
	{
		pUseSectionList.Clear();

		string sectionName;
		List<UseRoad> list = pTrack.useRoadList;

		Road item = null;
		foreach (UseRoad useRoad in list)
		{
			item = CsvTable<Road>.GetRow(useRoad.roadId);
			if (item == null)
				continue;
			
			sectionName = item.RoadName;

			for (int i = 0; i < useRoad.roadCount; i++)
			{
				UseSection section = new UseSection();
				section.roadId = useRoad.roadId;
				section.sectionName = sectionName;
				section.en_event = useRoad.en_event;

				if (i == 0)
				{
					section.isRoadModel = useRoad.isRoadModel;
				}

				pUseSectionList.Add(section);
			}

			if (!pRoadIdList.Contains(useRoad.roadId))
			{
				pRoadIdList.Add(useRoad.roadId);
			}
		}
	}

	/// <summary>
	/// The scene name is the road name up to its first underscore, so roads "X_1" and "X_2" share
	/// the light map of scene "X". Each scene is added once, and ResetLightMap is called once after
	/// all of them have been added.
	/// </summary>
	private void _SetMappingData(List<int> pRoadIdList)
	{
		MappingMgr.ClearLightMap();

		string sceneName;
		int index;
		List<string> nameList = new List<string>();
		foreach(int roadId in pRoadIdList)
		{
			sceneName = CsvTable<Road>.GetRow(roadId).RoadName;
			index = sceneName.IndexOf('_');
			sceneName = sceneName.Substring(0, index);

			if (!nameList.Contains(sceneName))
			{
				nameList.Add(sceneName);
				MappingMgr.AddSceneLightMap(sceneName);
			}
		}

		nameList.Clear();
		MappingMgr.ResetLightMap();
	}

	private void _EnterSpecial(SpecialEventType pSpecialEventType)
	{
		// A second entry while already in special is refused with an error, and the running
		// stretch continues.
		if (m_InSpecial)
		{
			Debug.LogError("has in special");
			return;
		}
		GKObject currentGK = GKManager.CurGKObject();
		// With no current GK nothing is entered: the flag and the Special event are left unset.
		if (currentGK == null)
			return;

		m_SpecialEventType = pSpecialEventType;
		m_InSpecial = true;
		EventManager.TriggerEvent(EventKey.Special, false, m_SpecialEventType, true);

		// Picks the entry just before the player's current section index, wrapped by the length of
		// the normal list. For example, index 12 with 10 entries gives 11 % 10 = 1. That road's
		// GroupId selects the special section list.
		int playerSectionIndex = PlayerManager.GetPlayer().moveSection.SectionIndex;
		playerSectionIndex--;
		playerSectionIndex %= m_UseSectionList.Count;

		UseSection section = m_UseSectionList[playerSectionIndex];
		Road road = CsvTable<Road>.GetRow(section.roadId);

		m_SpecialUseSectionList = SectionGroup.GetUseSection(road.GroupId, 0);

		currentGK.forceInWar = true;

		// The normal scene is hidden and new roads are requested from SceneLoad. NPCs are cleared
		// and stop spawning, and item, nitrogen, buff and oil activity is stopped or paused for
		// the stretch.
		SceneLoad.Instance.HideNormalScene();
		SceneLoad.CreateNextRoad(3, true);

		NPCManager.ClearAllNpc();
		NPCBirthMgr.SetInNpcBirth(false);
		NPCBirthMgr.ClearBirthNpc();

		PlayerManager.GetPlayer().EnterSpecial();
		ItemManager.Instance.StopDieItem();
		NitrogenMgr.Instance.Pause();		

		BuffManager.Instnace.StopAll();

		UIManager.GetUI<UIGame>(true).PauseOil(true);

		PlayerObject player = PlayerManager.GetPlayer();

		player.cPlayerSideWipe.HideFx();

		UIManager.GetUI<UIGame>(true).hpManager.OnShowRanYou();
		// The same duration, Config.EndLessSheJi[2], drives both the UI countdown and the shoot
		// timer, whose callback is WaveMgr's ClearOrtherWave.
		UIManager.GetUI<UIGame>(true).hpManager.OnShowTime(Config.EndLessSheJi[2]);
		ShootTimerManager.StartTiming(Config.EndLessSheJi[2],WaveMgr.Instance.ClearOrtherWave);


		UIManager.GetUI<UIGame>(true).operateM.BanBuff(true);

		player.LimitSpeed();

		// Shoot mode opens the monster wall, puts the player into war and starts the next wave.
		// Coin mode only announces the four coin prop kinds.
		if (m_SpecialEventType == SpecialEventType.Shoot)
		{
			PlayerManager.GetPlayer().OpenMonsterDestoryWall();
			PlayerManager.GetPlayer().EnterWar();
			EndlessMgr.NextWate();
			WaveMgr.Instance.StartWave();
			AssetManager.ResourceAsync("Warning/UIWarning");
		}
		else if (m_SpecialEventType == SpecialEventType.Coin)
		{
			NoticeCreateProp();
		}

		CamerFollow.ChangeCamer(1, true);
		CamerFollow.FitFollowNow();
	}
	
	/// <summary>
	/// Raises one event per coin prop kind, each carrying an object built from its own Config
	/// setting.
	/// </summary>
	private void NoticeCreateProp()
	{
		PropNormal propNormal = new PropNormal(Config.CoinSNormal);
		PropPile propPile = new PropPile(Config.CoinSPile);
		PropFix propFix = new PropFix(Config.CoinSFix);
		PropSpecial propSpecial = new PropSpecial(Config.CoinSSpecial);
		
		EventManager.TriggerEvent(EventKey.PropNormal, false, propNormal);
		EventManager.TriggerEvent(EventKey.PropPile, false, propPile);
		EventManager.TriggerEvent(EventKey.PropFix, false, propFix);
		EventManager.TriggerEvent(EventKey.PropSpecial, false, propSpecial);
	}

	/// <summary>
	/// Reverses EnterSpecial: it restores the normal scene and raises Special with false. It also
	/// clears weapons, monsters and waves, returns the camera to mode 0 and lets NPCs spawn again.
	/// </summary>
	private void _LevelSpecial(object[] args)
	{
		if (!m_InSpecial)
		{
			Debug.LogError("not in special");
			return;
		}

		SceneLoad.Instance.ClearOldRoad();


		SceneLoad.Instance.ShowNormalScene();
		m_InSpecial = false;
		
		EventManager.TriggerEvent(EventKey.Special, false, m_SpecialEventType, false);

		PlayerManager.GetPlayer().CloseMonsterDestoryWall();
		ShootManager.Instance.ResetWeapon();
		ShootManager.Instance.ClearPlayerWeaponDict();
		MonsterMgr.Instance.ClearAllMonster();
		WaveMgr.Instance.WaveStop();

		GKManager.CurGKObject().forceInWar = false;
		CamerFollow.ResetFollowObj();
		CamerFollow.ChangeCamer(0, true);
		CamerFollow.FitFollowNow();

		PlayerManager.GetPlayer().LevelSpecial();


		// Oil is not unpaused here but by LockOil once TimeManager calls it back. LockOil removes
		// itself, so it acts once per exit.
		TimeManager.AddTimeBack(LockOil);

		UIManager.GetUI<UIGame>(true).operateM.BanBuff(false);

		UIManager.GetUI<UIGame>(true).hpManager.OnShowRanYou();
		
		PlayerManager.GetPlayer().UnLimitSpeed();

		NPCBirthMgr.SetInNpcBirth(true);


		NitrogenMgr.Instance.Continue();
	}

	/// <summary>
	/// Registered by LevelSpecial. Removing itself inside the call stops it from firing again.
	/// </summary>
	public void LockOil(object[] args) 
	{
		UIManager.GetUI<UIGame>(true).PauseOil(false);
		TimeManager.RemoveTimeBack(LockOil);
	}

	private void LoadAllSections()
	{
		// The JSON maps section names to SectionData. Each entry's key is copied into its
		// sectionPath so the data carries its own name. This replaces the empty dictionary built
		// by Init.
		TextAsset sectionFormatAsset = Resources.Load("Section/SectionDict") as TextAsset;
		m_SectionDataDict = JsonManager.StringToObject<Dictionary<string, SectionData>>(sectionFormatAsset.text);

		int index = 0;
		foreach (var item in m_SectionDataDict)
		{
			item.Value.sectionPath = item.Key;
			index++;
		}
	}

	private SectionData _GetNextSectionData(ref int pSectionIndex, bool pNeedUseSection, bool pStraight)
	{
		return DoGetNextSectionData(m_UseSectionList, ref pSectionIndex, pNeedUseSection, pStraight);
	}

	private SectionData _GetNextSpecialSection(ref int pSectionIndex, bool pNeedUseSection, bool pStraight)
	{
		return DoGetNextSectionData(m_SpecialUseSectionList, ref pSectionIndex, pNeedUseSection, pStraight);
	}

	

	/// <summary>
	/// Tries up to 101 entries starting at pSectionIndex, wrapping with modulo. Without pStraight
	/// the first entry is returned. With pStraight, non-straight entries are skipped, and if none
	/// of the 101 is straight an error is logged and the last data looked up is returned anyway. On
	/// these paths the index ends at its start plus one: 7 becomes 8 even if the straight match was
	/// at 9. An empty list returns null. A name missing from the dictionary also returns null and
	/// leaves the index advanced by the number of entries tried.
	/// </summary>
	private SectionData DoGetNextSectionData(List<UseSection> pUseSectionList, ref int pSectionIndex, bool pNeedUseSection, bool pStraight)
	{
		if (pUseSectionList.Count <= 0)
		{
			Debug.LogError("Use section list is 0");
			return null;
		}



		int tempIndex = 0;
		UseSection useSection = null;
		SectionData retData = null;
		int markIndex = pSectionIndex;
		for (int i = 0; i <= 100; i++)
		{
			tempIndex = pSectionIndex % pUseSectionList.Count;
			useSection = pUseSectionList[tempIndex];

			pSectionIndex++;
			if (!m_SectionDataDict.TryGetValue(useSection.sectionName, out retData))
			{
				Debug.LogError("Can not find sectionName of " + useSection.sectionName);
				return null;
			}



			if (pStraight && retData.sectionType != RoadType.Straight)
			{
				continue;
			}

			if (pNeedUseSection)
			{
				// The SectionData is one shared instance per section name, so this tag is
				// overwritten by the next call that reaches the same name.
				retData.useSection = useSection;
			}

			pSectionIndex = markIndex + 1;
			return retData;
		}

		Debug.LogError("Can not find Straight road");
		pSectionIndex = markIndex + 1;
		return retData;
	}
	

	/// <summary>
	/// A new Section object under the root takes pLastPoint's world position and rotation. When
	/// there is no previous point, it sits at SectionDispose.StartPoint relative to the root with
	/// no rotation.
	/// </summary>
	private Transform _CreateSectionRoot(Transform pLastPoint)
	{
		GameObject go = new GameObject("Section");
		go.transform.parent = m_SectionRoot;

		if(pLastPoint == null)
		{
			go.transform.localPosition = SectionDispose.StartPoint;
			go.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		}
		else
		{
			go.transform.position = pLastPoint.position;
			go.transform.rotation = pLastPoint.rotation;
		}

		return go.transform;
	}

	/// <summary>
	/// Detaches and hides the object rather than destroying it.
	/// </summary>
	private void _RebackRoadPath(GameObject pGameObject)
	{
		pGameObject.transform.parent = null;
		pGameObject.SetActive(false);
	}

	/// <summary>
	/// Tears down loaded scenes and the scene pool and replaces the root with an empty one. It
	/// drops the special flag without running the LevelSpecial steps.
	/// </summary>
	private void _ClearSection()
	{
		SceneLoad.LevelSceneLoad();
		SceneLoad.ClearScenePool();

		if (m_SectionRoot != null)
		{
			GameObject.DestroyObject(m_SectionRoot.gameObject);
		}
		
		m_SectionRoot = new GameObject("SectionRoot").transform;

		m_InSpecial = false;
	}
	
}
