/*
 * Lazily created singleton that tracks the player's weapons by id, the weapon GameObjects
 * currently spawned and the fire-effect loaders. Init must run before the other methods, because
 * it creates the collections they use. Shooting starts through a new WeaponStrategy on each call,
 * is paused and resumed per weapon id, and the fire effects are hidden or shown as a group at the
 * same time. ResetWeapon unloads every registered weapon and destroys the spawned objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShootManager
{
    List<GameObject> currentWeaponObjList;
    List<FxLoder> m_mapFireFx;
    Dictionary<int, Weapon> playerWeaponDict;
    bool isShootMine;


    public List<GameObject> CurrentWeaponObjList
    {
        get
        {
            return currentWeaponObjList;
        }
        set
        {
            currentWeaponObjList = value;
        }
    }

    public List<FxLoder> mapFireFx
    {
        get
        {
            return m_mapFireFx;
        }
        set
        {
            m_mapFireFx = value;
        }
    }

    public bool IsShootMine
    {
        get
        {
            return isShootMine;
        }
        set
        {
            isShootMine = value;
        }
    }

    private static ShootManager m_sInstance;

    public static ShootManager Instance
    {
        get
        {
            if (m_sInstance == null)
            {
                m_sInstance = new ShootManager();
            }
            return m_sInstance;
        }
    }

    public void Init()
    {
        // A second call replaces the collections and drops references to earlier weapons without
        // unloading them.
        Instance.playerWeaponDict = new Dictionary<int, Weapon>();
        Instance.currentWeaponObjList = new List<GameObject>();
        Instance.m_mapFireFx = new List<FxLoder>();
    }

    /// <summary>
    /// 使用武器
    /// </summary>
    /// <param name="id">武器的ID</param>
    /// <param name="level">武器的等级</param>
    public void UseWeapon(int id, int level)
    {
        WeaponStrategy wStrategy = new WeaponStrategy();
        wStrategy.UseWeapon(UseWeaponType.Player, id, level);
    }



    public void AddPlayerWeaponDict(int id, Weapon weapon)
    {
        // A duplicate id keeps the first weapon and ignores the new one.
        if (!Instance.playerWeaponDict.ContainsKey(id))
        {
            Instance.playerWeaponDict.Add(id, weapon);
        }
    }

    public void ClearPlayerWeaponDict()
    {
        // Weapons are dropped here without Unload being called on them.
        Instance.playerWeaponDict.Clear();
        Instance.m_mapFireFx.Clear();
    }

    /// <summary>
    /// 切换武器 卸载当前武器
    /// </summary>
    /// <param name="id"></param>
    /// <param name="level"></param>
    public void ChangeWeapon(int id, int level)
    {
        //卸载当前使用的武器
        Instance.ResetWeapon();
    }

    /// <summary>
    /// 卸载掉武器,隐藏武器(目前设置为先卸载武器);
    /// </summary>
    public void ResetWeapon()
    {
        // playerWeaponDict is not cleared, so a later call unloads the same weapons again.
        foreach (KeyValuePair<int, Weapon> pair in playerWeaponDict)
        {
            pair.Value.Unload();
        }
        int tmpIndex = Instance.currentWeaponObjList.Count;
        // Always removes the head of the list until it is empty; null entries, including objects
        // already destroyed, are removed without a Destroy call.
        while (tmpIndex > 0)
        {
            if (Instance.currentWeaponObjList[0] != null)
            {
                Object.Destroy(Instance.currentWeaponObjList[0]);
            }
            Instance.currentWeaponObjList.Remove(Instance.currentWeaponObjList[0]);
            tmpIndex = Instance.currentWeaponObjList.Count;
        }
    }

    public void HideWeapon(int weaponId)
    {

    }

    public void StopPlayerShoot(int weaponId)
    {
        if (Instance.playerWeaponDict.ContainsKey(weaponId))
        {
            Instance.playerWeaponDict[weaponId].StopShoot();
        }
        // Every fire effect is hidden, not only those of weaponId; loaders still loading store the
        // request and apply it when the object appears.
        foreach (FxLoder fl in m_mapFireFx)
        {
            fl.SetFxObjActive(false);
        }
    }

    public void ContinuePlayerShoot(int weaponId)
    {
        if (Instance.playerWeaponDict.ContainsKey(weaponId))
        {
            Instance.playerWeaponDict[weaponId].Shoot();
        }
        foreach (FxLoder fl in m_mapFireFx)
        {
            // Showing an effect before its load finishes changes nothing, since a loaded effect
            // keeps its requested active state by default.
            fl.SetFxObjActive(true);
        }
    }

}
