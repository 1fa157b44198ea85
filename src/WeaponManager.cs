/*
 * Keeps every weapon's specs by weapon id and level, built from the WeaponData CSV table, and
 * answers queries that combine them with the saved weapon data: current id, level and unlock
 * state. Init must run before any lookup, since the spec table is created there. Lookups index the
 * nested dictionaries directly, so an unknown id or level throws KeyNotFoundException. The unlock
 * methods change saved entries in place.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponManager : ManagerBase
{
    public static WeaponManager Instance = new WeaponManager();
    private Dictionary<int, Dictionary<int, WeaponSpec>> WeaponSpecDict;
    private int currentWeaponId;
    private int currentWeaponLevel;

    public int CurrentWeaponId
    {
        get
        {
            return this.currentWeaponId;
        }
        set
        {
            this.currentWeaponId = value;
        }
    }

    public int CurrentWeaponLevel
    {
        get
        {
            return this.currentWeaponLevel;
        }
        set
        {
            this.currentWeaponLevel = value;
        }
    }

    public void Init() 
    {
        // Always fills the static Instance, whichever object Init is called on, and builds the
        // specs before ShootManager initializes.
        WeaponManager.Instance.WeaponSpecDict = new Dictionary<int, Dictionary<int, WeaponSpec>>();
        WeaponManager.Instance.StoreWeaponSpecs();
        ShootManager.Instance.Init();
    }

    private void StoreWeaponSpecs()
    {
        WeaponSpec weaponSpec = new WeaponSpec();
        Dictionary<int, WeaponData> table = CsvTable<WeaponData>.GetTable();
        foreach(KeyValuePair<int, WeaponData> pair in table)
        {
            // Each row gets its own copy of a blank template spec.
            WeaponSpec weaponSpec2 = (WeaponSpec)weaponSpec.Clone();
            weaponSpec2.SetWeaponSpec(pair.Value.Level, (WeaponType)pair.Value.Type, (WeaponClass)pair.Value.ClassId, pair.Value.NameId,
                    pair.Value.ModelId, pair.Value.AmmunitionId, pair.Value.TransAmmunition, pair.Value.DesId, 
                    pair.Value.Unlock, pair.Value.Star, pair.Value.UpgradeMod, pair.Value.UpgradeSpec, 
                    pair.Value.UpgradeCost, (CarLevel)pair.Value.UnlcokCondition);
            // The first row for a given weapon id and level wins, and later duplicates are
            // dropped; e.g. rows (5,1), (5,2), (5,1) leave weapon 5 with levels 1 and 2.
            if (!WeaponManager.Instance.WeaponSpecDict.ContainsKey(pair.Value.WeaponId))
            {
                Dictionary<int, WeaponSpec> dictionary2 = new Dictionary<int, WeaponSpec>();
                dictionary2.Add(pair.Value.Level, weaponSpec2);
                WeaponManager.Instance.WeaponSpecDict.Add(pair.Value.WeaponId, dictionary2);
            }
            else if (!WeaponManager.Instance.WeaponSpecDict[pair.Value.WeaponId].ContainsKey(pair.Value.Level))
            {
                WeaponManager.Instance.WeaponSpecDict[pair.Value.WeaponId].Add(pair.Value.Level, weaponSpec2);
            }
        }
    }
    
    public WeaponType GetCurrentType(int id)
    {
        // The type comes from the level 1 spec through WeaponSpec's own GetType, which returns a
        // WeaponType.
        return WeaponManager.Instance.WeaponSpecDict[id][1].GetType();
    }

    public AmmunitionData GetAmmunitionSpec(int id, int lev)
    {
        int ammunitionId = WeaponManager.Instance.WeaponSpecDict[id][lev].GetAmmunitionId();
        AmmunitionData row = CsvTable<AmmunitionData>.GetRow(ammunitionId);
        return row;
    }

    public AmmunitionSpec GetTransformAmmunitionSpec(int id, int lev)
    {
        int transAmmunitionId = WeaponManager.Instance.WeaponSpecDict[id][lev].GetTransAmmunitionId();
        // A new TransformSkillSpec is built on each call.
        AmmunitionSpec spec = new TransformSkillSpec(transAmmunitionId);
        return spec;
    }

    public Dictionary<int, Dictionary<int, global::WeaponSpec>> GetWeaponSpecDict()
    {
        return WeaponManager.Instance.WeaponSpecDict;
    }

    public WeaponInfo GetWeaponInfo()
    {
        int currentId = Save.GetWeaponSaveData().CurrentId;
        int lev = Save.GetWeaponSaveData().WeaponUserDataDict[currentId.ToString()].Lev;
        Dictionary<int, Dictionary<int, global::WeaponSpec>> weaponSpecDict = WeaponManager.Instance.GetWeaponSpecDict();
        global::WeaponSpec spec = weaponSpecDict[currentId][lev];
        int ammunitionId = spec.GetAmmunitionId();
        int upgradeData = 0;
        // upgradeData counts how many upgrade thresholds the level has reached, from 0 to 2; e.g.
        // model level 3, spec level 5 and current level 4 give 1.
        if (lev >= spec.GetUpgradeModlev())
        {
            upgradeData++;
        }
        if (lev >= spec.GetUpgradeSpecLev())
        {
            upgradeData++;
        }
        WeaponInfo info = new WeaponInfo(ammunitionId, upgradeData);
        return info;
    }

    public int GetWeaponMaxLev(int id)
    {
        int count = 0;
        if (WeaponManager.Instance.WeaponSpecDict.ContainsKey(id))
        {
            // Returns the number of levels stored, which equals the top level only when levels run
            // from 1 to n; unknown ids give 0.
            count = WeaponManager.Instance.WeaponSpecDict[id].Count;
            return count;
        }
        count = 0;
        return count;
    }

    public bool UnlockWeapon(CarLevel carlevel)
    {
        bool _return = false;
        foreach(KeyValuePair<string, WeaponUserData> pair in Save.GetWeaponSaveData().WeaponUserDataDict)
        {
            // Matching locked weapons unlock only when car data exists and the player owns more
            // than one car; the result is true if any weapon was unlocked.
            if (pair.Value.carLevel.Equals(carlevel) && !pair.Value.Unlock)
            {
                CarSave carData = Save.GetCarData();
                if ((carData != null) && carData.isHaveMoreThanOneCar())
                {
                    // Save keys are weapon ids as strings, so int.Parse throws on a non-numeric
                    // key.
                    GameAnalyzeLM.Instance.setHasWeaponCount(int.Parse(pair.Key));
                    GameAnalyzeLM.Instance.SetUpgradWeaponCount(int.Parse(pair.Key), 1);
                    pair.Value.Unlock = true;
                    _return = true;
                }
            }
        }
        return _return;
    }

    public void UnlockWeapon(int id)
    {
        foreach (KeyValuePair<string, WeaponUserData> pair in Save.GetWeaponSaveData().WeaponUserDataDict)
        {
            // Scans every saved entry for the id's string form; if nothing matches, everything
            // stays unchanged.
            if (pair.Key.Equals(id.ToString()))
            {
                pair.Value.Unlock = true;
                GameAnalyzeLM.Instance.setHasWeaponCount(id);
                GameAnalyzeLM.Instance.SetUpgradeDriverCount(id, 1);
            }
        }
    }

    public void UnlockAllWeapon()
    {
        // Unlocks every saved weapon without recording analytics.
        foreach (KeyValuePair<string, WeaponUserData> pair in Save.GetWeaponSaveData().WeaponUserDataDict)
        {
            pair.Value.Unlock = true;
        }
    }

    public Dictionary<int, WeaponStatus> MapCurrentWeapons()
    {
        // default(WeaponStatus) must be a struct for the field writes below to work, so each Add
        // stores an independent copy of the reused variable.
        WeaponStatus status = default(WeaponStatus);
        Dictionary<int, WeaponStatus> dictionary = new Dictionary<int, WeaponStatus>();
        foreach(KeyValuePair<string, WeaponUserData> pair in Save.GetWeaponSaveData().WeaponUserDataDict)
        {
            int key = int.Parse(pair.Key);
            // Keys that parse to the same number, such as "5" and "05", keep only the first.
            if (!dictionary.ContainsKey(key))
            {
                int lev = Save.GetWeaponSaveData().WeaponUserDataDict[pair.Key].Lev;
                status.Lev = lev;
                int nameId = this.WeaponSpecDict[key][lev].GetNameId();
                status.NameId = nameId;
                int image = CsvTable<AmmunitionData>.GetRow(this.WeaponSpecDict[key][lev].GetAmmunitionId()).Image;
                status.ImageId = image;
                bool unlock = Save.GetWeaponSaveData().WeaponUserDataDict[pair.Key.ToString()].Unlock;
                status.Unlock = unlock;
                dictionary.Add(key, status);
            }
        }
        return dictionary;
    }
}
