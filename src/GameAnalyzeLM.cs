using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's own counters for analysis: how often each pay point is shown and paid, and which
/// cars, drivers and weapons the player has, levels up and uses. Kept in memory and logged.
/// </summary>
public class GameAnalyzeLM
{
    public static readonly GameAnalyzeLM Instance = new GameAnalyzeLM();

    private Dictionary<string, int> m_Counts = new Dictionary<string, int>();

    private void AddCount(string pKey)
    {
        int count;
        m_Counts.TryGetValue(pKey, out count);
        m_Counts[pKey] = count + 1;
        Debug.Log("GameAnalyzeLM " + pKey + " = " + m_Counts[pKey]);
    }

    private void SetCount(string pKey, int pValue)
    {
        m_Counts[pKey] = pValue;
        Debug.Log("GameAnalyzeLM " + pKey + " = " + pValue);
    }

    public void PayPointUIPOPCount(int pId)
    {
        AddCount("PayPointUIPOP_" + pId);
    }

    public void PayPointPaySuccessCount(int pId)
    {
        AddCount("PayPointPaySuccess_" + pId);
    }

    public void SetUserHasCarCount(int pCarId)
    {
        SetCount("UserHasCar_" + pCarId, 1);
    }

    public void SetUserEnhanceCarLevelCount(int pCarId, int pLevel)
    {
        SetCount("UserEnhanceCarLevel_" + pCarId, pLevel);
    }

    public void SetUserCarStarLevelCount(int pCarId, int pStar)
    {
        SetCount("UserCarStarLevel_" + pCarId, pStar);
    }

    public void SetUserUseCarCount(int pCarId)
    {
        AddCount("UserUseCar_" + pCarId);
    }

    public void SetHasDriverCount(int pDriverId)
    {
        SetCount("HasDriver_" + pDriverId, 1);
    }

    public void SetUpgradeDriverCount(int pDriverId, int pLevel)
    {
        SetCount("UpgradeDriver_" + pDriverId, pLevel);
    }

    public void SetUseDriverCount(int pDriverId)
    {
        AddCount("UseDriver_" + pDriverId);
    }

    public void setHasWeaponCount(int pWeaponId)
    {
        SetCount("HasWeapon_" + pWeaponId, 1);
    }

    public void SetUpgradWeaponCount(int pWeaponId, int pLevel)
    {
        SetCount("UpgradWeapon_" + pWeaponId, pLevel);
    }

    public void SetUseWeaponCount(int pWeaponId)
    {
        AddCount("UseWeapon_" + pWeaponId);
    }
}
