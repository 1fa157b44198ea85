/*
 * Evaluates story trigger conditions, written as "key*value" strings, against save data, player
 * state and UI state. AllConditionFix parses each entry, dispatches its key through IsFixCondition
 * to a single check, and combines the results as AND or OR. isFitConditionTouchBuff only looks for
 * key 14. A per-story PlayerPrefs flag, written by SetSpecialDisableCondition, lets a story be
 * switched off and also backs the tutorial queries.
 */
using UnityEngine;

public class StoryCondition
{
	/// <summary>
	/// Read by IsTouchCheckForce; it is false until set.
	/// </summary>
	public static bool isBeginCheck = false;

	/// <summary>
	/// An empty array always passes. If the first entry is "||", any passing condition is enough;
	/// otherwise every condition must pass. In OR mode with no condition passing, the result is
	/// false. An entry with no '*' throws on split[1].
	/// </summary>
	public static bool AllConditionFix(string[] pConditions, int idStory)
	{
		if (pConditions.Length <= 0)
		{
			return true;
		}

		string temp = pConditions[0];

		// Example: {"||", "2*500", "3*10"} passes when coins are at least 500 or diamonds at least
		// 10. In both modes, unparsable or negative keys are skipped.
		if (temp.Equals("||"))
		{
			for (int i = 1; i < pConditions.Length; i++)
			{
				if (string.IsNullOrEmpty(pConditions[i]))
				{
					continue;
				}
				
				string[] split = pConditions[i].Split('*');
				int key = -1;
				int.TryParse(split[0], out key);
				if (key < 0) continue;
				
				if (IsFixCondition(key, split[1], idStory))
				{
					return true;
				}
			}
			return false;
		}
		else
		{
			for (int i = 0; i < pConditions.Length; i++)
			{
				if (string.IsNullOrEmpty(pConditions[i]))
				{
					continue;
				}
				
				string[] split = pConditions[i].Split('*');
				int key = -1;
				int.TryParse(split[0], out key);
				if (key < 0) continue;
				
				if (!IsFixCondition(key, split[1], idStory))
				{
					return false;
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Looks only at keys and returns true as soon as an entry's key is 14, whatever its value. An
	/// empty array gives false.
	/// </summary>
	public static bool isFitConditionTouchBuff(string[] pConditions) 
	{
		if (pConditions.Length <= 0)
		{
			return false;
		}
		
		for (int i = 0; i < pConditions.Length; i++)
		{
			if (string.IsNullOrEmpty(pConditions[i]))
			{
				continue;
			}
			
			string[] split = pConditions[i].Split('*');
			int key = -1;
			int.TryParse(split[0], out key);
			if (key < 0) continue;
			if (key == 14)
			{
				return true;
			}
		}

		return false;
	}
	
	/// <summary>
	/// Keys 0 to 14 each map to one check. Any other key passes, so an unknown key never blocks a
	/// story.
	/// </summary>
	private static bool IsFixCondition(int pKey, string pValue, int idStory)
	{
		int tempKey = pKey;
		if (tempKey == 0) { return CarBody(pValue); }
		if (tempKey == 1) { return CarRole(pValue); }
		if (tempKey == 2) { return CoinValue(pValue); }
		if (tempKey == 3) { return DiamondValue(pValue); }
		if (tempKey == 4) { return PowerValue(pValue); }
		if (tempKey == 5) { return NitrogenValue(pValue); }
		if (tempKey == 6) { return InTurnRoad(pValue); }
		if (tempKey == 7) { return FrontHasNpc(pValue); }
		if (tempKey == 8) { return GKFailCount(pValue); }
		if (tempKey == 9) { return NotHasCarId(pValue); }
		if (tempKey == 10) { return MaxSpeedLess(pValue); }
		if (tempKey == 11) { return IsAfterStoryFinished(pValue); }
		if (tempKey == 12) { return IsFailedLastTime(pValue); }
		if (tempKey == 13) { return IsCheckSpecialDisableCondition(pValue, idStory); }
		if (tempKey == 14) { return IsAvailableTheBuff(pValue); }

		return true;
	}

	/// <summary>
	/// Only the buff matching the selected girl tech's buffID can pass, and only while its tech
	/// button reports isValid.
	/// </summary>
	private static bool IsAvailableTheBuff(string pValue) {
		int targetId = stringToInt(pValue);

		if(targetId == PlayerInfo.girlTech.buffID) {
			CdBuffBtn btn = (CdBuffBtn)UIManager.GetUI<UIGame>(true).operateM.op.tech;

			if(btn.isValid)	return true;
		}

		return false;
	}

	private static bool CarBody(string pValue)
	{
		return Save.GetCarData().selected == stringToInt(pValue, 0);
	}

	private static bool CarRole(string pValue)
	{
		return Save.GetGirlData().selected == stringToInt(pValue, 0);
	}

	private static bool CoinValue(string pValue)
	{
		return Save.GetPackData().CoinCount >= stringToInt(pValue);
	}

	private static bool DiamondValue(string pValue)
	{
		return Save.GetPackData().DiamondCount >= stringToInt(pValue);
	}

	private static bool PowerValue(string pValue)
	{
		return PlayerInfo.zhanLi >= stringToInt(pValue);
	}

	private static bool NitrogenValue(string pValue)
	{
		return NitrogenMgr.Instance.GetCurNitrous() >= stringToInt(pValue);
	}

	/// <summary>
	/// A value of 1 asks for a left curve, 2 for a right curve and 0 for any turn. Other values
	/// fail, and so does not being on a turn road.
	/// </summary>
	private static bool InTurnRoad(string pValue)
	{
		if (PlayerManager.GetPlayer() == null)
		{
			return false;
		}

		if (!PlayerManager.GetPlayer().InTurnRoad)
		{
			return false;
		}

		int value = stringToInt(pValue);
		if (value == 1)
		{
			return PlayerManager.GetPlayer().InRoadType == RoadType.LeftCurve;
		}

		if (value == 2)
		{
			return PlayerManager.GetPlayer().InRoadType == RoadType.RightCurve;
		}

		return value == 0;
	}

	private static bool FrontHasNpc(string pValue) 
	{
		if (PlayerManager.GetPlayer() == null)
		{
			return false;
		}

		float distance = CsvDispose.StringToFloat(pValue);
		return PlayerManager.GetPlayer().FrontHasNpc(distance);
	}

	/// <summary>
	/// Passes when the stage fail count is a multiple of the value: with a value of 3 it passes at
	/// 0, 3 or 6 fails.
	/// </summary>
	private static bool GKFailCount(string pValue) 
	{
		int value = stringToInt(pValue);
		return Save.GetGKData().GetGKFailCount() % value == 0;
	}

	/// <summary>
	/// Passes when the car with this id is owned.
	/// </summary>
	private static bool NotHasCarId(string pValue)
	{
		int value = stringToInt(pValue);
		return Save.GetCarData().IsOwn(value);
	}

	/// <summary>
	/// Needs a level from 1 to 8 and three GKManager states that are all true.
	/// </summary>
	private static bool IsFailedLastTime(string pValue) {
		int gkLevel = stringToInt(pValue);
		return gkLevel < 9 && gkLevel > 0 && GKManager.Instance.GetFinalStatus() && GKManager.Instance.m_isJustIntoGK && GKManager.Instance.GetIsFailedLastTime();
	}

	/// <summary>
	/// Passes unless the int stored under "DisableStory_" plus the story id equals the value.
	/// PlayerPrefs.GetInt returns 0 for a missing key, so a value of 0 fails until something else
	/// has been stored.
	/// </summary>
	private static bool IsCheckSpecialDisableCondition(string pValue, int idStory)
	{
		string key = "DisableStory_" + idStory;
		
		int value = stringToInt(pValue);
		int saveValue = PlayerPrefs.GetInt(key);

		if (saveValue == value)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// True until SetSpecialDisableCondition stores 1 for this story.
	/// </summary>
	public static bool IsInStoryTutorial(int idStory)
	{
		bool isTutorial = IsCheckSpecialDisableCondition("1", idStory);
		return isTutorial;
	}

	public static bool IsTouchCheckForce(int idStory)
	{
		bool isTutorial = IsCheckSpecialDisableCondition("1", idStory);
		return isTutorial && isBeginCheck;
	}

	public static void SetSpecialDisableCondition(int idStory, int v)
	{
		string key = "DisableStory_" + idStory;
		// Saves at once, so the flag persists beyond the current session.
		PlayerPrefs.SetInt(key, v);
		PlayerPrefs.Save();
	}

	private static bool MaxSpeedLess(string pvalue)
	{
		int carId = stringToInt(pvalue);
		// Compares the selected car at its own level (1 if not owned) against carId's level-1 max
		// speed.
		CarEnhanceProperty maxSpeed = CarGlobal.LoadEnhance(carId, 1);

		CarSave save = Save.GetCarData();
		int userCarId = save.selected;
		int lvPower = 1;
		OwnCar own = save.FindOwn(userCarId);
		if (own != null)
		{
			lvPower = own.lv;
		}

		CarEnhanceProperty velocity = CarGlobal.LoadEnhance(userCarId, lvPower);
		return velocity.ms <= maxSpeed.ms;
	}

	/// <summary>
	/// Passes when the story exists and reports IsTriggered.
	/// </summary>
	private static bool IsAfterStoryFinished(string pValue)
	{
		int storyId = stringToInt(pValue);
		StoryObject storyObj = StoryManager.GetStoryObject(storyId);
		if (storyObj != null && storyObj.IsTriggered())
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// int.TryParse writes 0 on failure, so unparsable text yields 0.
	/// </summary>
	private static int stringToInt(string str, int def = 0)
	{
		int retValue = def;
		int.TryParse(str, out retValue);
		return retValue;
	}
}
