/*
 * Saved weapon progress: a dictionary from weapon id, as a string, to level, unlock flag and car
 * level, plus the current weapon id. Init seeds one entry per car-class weapon that has a model,
 * starting it at level 1. Each entry takes its unlock flag and car level from the weapon's level-1
 * spec. The two getters read single fields by id.
 */
using System.Collections.Generic;

public class WeaponSaveData : SaveBase
{
    public Dictionary<string, WeaponUserData> WeaponUserDataDict;
    public int CurrentId;
    public WeaponSaveData() { }
    public override void Init()
    {
        CurrentId = 1001;
        SetWeaponUserDataDict();
    }

    private void SetWeaponUserDataDict()
    {
        WeaponUserDataDict = new Dictionary<string, WeaponUserData>();
        Dictionary<int, Dictionary<int, WeaponSpec>> weaponSpecDict = WeaponManager.Instance.GetWeaponSpecDict();
        WeaponUserData weaponUserData = new WeaponUserData();
        foreach (KeyValuePair<int, Dictionary<int, WeaponSpec>> item in weaponSpecDict)
        {
            WeaponUserData newWeaponUserData;
            // Each weapon's spec dictionary must contain level 1, since it is indexed directly;
            // weapons of other classes or with model id 0 get no entry.
            if (!WeaponUserDataDict.ContainsKey(item.Key.ToString())
                && item.Value[1].GetClass() == WeaponClass.Car
                && item.Value[1].GetModelId() !=0)
            {
                // Each entry is a memberwise copy of one blank template, so entries never share an
                // object.
                newWeaponUserData = (WeaponUserData)weaponUserData.Clone();
                newWeaponUserData.SetData(1, item.Value[1].GetUnlock(), item.Value[1].GetCarLevel());
                WeaponUserDataDict.Add(item.Key.ToString(), newWeaponUserData);

            }
        }
    }

    public CarLevel GetWeaponToCarLev(int id)
    {
        if (WeaponUserDataDict.Count == 0 || !WeaponUserDataDict.ContainsKey(id.ToString()))
        {
            UnityEngine.Debug.Log("Null or not find weapon");
        }
        // The lookup runs after the log either way, so an unknown id still throws
        // KeyNotFoundException.
        return WeaponUserDataDict[id.ToString()].carLevel;
    }

    /// <summary>
    /// 获得武器等级，用于读档
    /// </summary>
    public int GetWeaponLev(int curWeaponId)
    {
        if (WeaponUserDataDict.Count == 0 || !WeaponUserDataDict.ContainsKey(curWeaponId.ToString()))
        {
            UnityEngine.Debug.Log("Null or not find weapon");
        }
        return WeaponUserDataDict[curWeaponId.ToString()].Lev;
    }
}

public class WeaponUserData
{
    int lev;

    public int Lev
    {
        get { return lev; }
        set { lev = value; }
    }

    bool unlock;

    public bool Unlock
    {
        get { return unlock; }
        set { unlock = value; }
    }

    CarLevel carlevel;

    public CarLevel carLevel
    {
        get { return carlevel; }
        set { carlevel = value; }
    }

    public void SetData(int lev, bool unlock, CarLevel carLev)
    {
        this.lev = lev;
        this.unlock = unlock;
        this.carlevel = carLev;
    }

    public object Clone()
    {
        return this.MemberwiseClone();
    }
}
