/*
 * Weapon tab of the quick-change panel. Reload makes a grid for each current weapon that has a
 * positive image id and is unlocked. OnEnable enables each grid by its unlock flag and moves the
 * highlight to the grid whose id equals the saved current weapon id.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 快捷换装之武器面板。
/// </summary>
public class QuickWeaponTab : EquipTabContent<ReadyWeaponGrid>
{
    public bool isEnable = true;
    protected override void OnEnable()
    {
        base.OnEnable();

        int curID = Save.GetWeaponSaveData().CurrentId;
        for (int i = 0; i < grids.size; i++)
        {
            bool isUnlock = grids[i].isUnlock;
            grids[i].Enable(isUnlock);

            if (grids[i].id == curID)
            {
                // id follows the saved weapon only when a matching grid exists; otherwise it keeps
                // its previous value.
                id = curID;
                if (last != null)
                {
                    last.Selected(false);
                }
                last = grids[i];
                grids[i].Selected();
            }
        }

    }

    public void Enable()
    {

    }


    /// <summary>
    /// 刷新武器格子。
    /// </summary>
    protected override void Reload()
    {
        base.Reload();

        var wpMgr = WeaponManager.Instance;
        Dictionary<int, WeaponStatus> weapons
            = wpMgr.MapCurrentWeapons();
        WeaponStatus status;
        foreach (var item in weapons)
        {
            status = item.Value;
            if (status.ImageId > 0 && status.Unlock)
            {
                var grid = pool.Generate(true);
                grid.willSel += OnSelect;
                grid.Load(item.Key, status);
                grids.Add(grid);
            }
        }
    }

    public override bool isAnyContent
    {
        get
        {
            if (!isOnlyOwns)
                return true;
            else
                return isOnlyOwns && Save.GetWeaponSaveData().CurrentId > 0;
        }
    }
}
