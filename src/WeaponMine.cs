/*
 * Mine weapon that works through one ShootMineMono per fire point. The constructor loads the
 * ammunition row. The first Shoot attaches the components and gives each the ammunition row and
 * the fire and effect points of its index, with no Init call; every Shoot then triggers them all.
 * StopShoot and Unload act only on components that still exist.
 */
using System;
using UnityEngine;

public class WeaponMine : Weapon
{
    protected ShootMineMono[] shootMine;

    public WeaponMine(WeaponSpec spec)
        : base(spec)
    {
        ammunitionData = CsvTable<AmmunitionData>.GetRow(weaponSpec.GetAmmunitionId());
    }

    public override void SetWeaponModel()
    {
        ILoadWeaponModel loadKeBalance = new LoadTwoWeapon();
        loadKeBalance.LoadModel(weaponSpec.GetModelId(), ammunitionData.WeaponFxId);
    }

    //武器发射
    public override void Shoot()
    {
        if (shootMine == null)
        {
            shootMine = new ShootMineMono[FirePoint.Length];
            for (int i = 0; i < FirePoint.Length; i++)
            {
                shootMine[i] = FirePoint[i].gameObject.AddComponent<ShootMineMono>();
                shootMine[i].ammunitionData = ammunitionData;
                shootMine[i].FirePoint = FirePoint[i];
                shootMine[i].FireFxPoint = FireFxPoint[i];
            }
        }
        for (int i = 0; i < FirePoint.Length; i++)
            shootMine[i].Shoot();
    }

    public override void StopShoot()
    {
        if (shootMine != null)
        {
            for (int i = 0; i < FirePoint.Length; i++)
            {
                // For Unity objects, != null also treats destroyed components as null.
                if (shootMine[i] != null)
                    shootMine[i].StopShoot();
            }
        }
    }

    //卸载武器
    public override void Unload()
    {
        if (shootMine != null)
        {
            for (int i = 0; i < FirePoint.Length; i++)
            {
                if (shootMine[i] != null)
                {
                    shootMine[i].StopShoot();
                    // Each is stopped before its component is destroyed.
                    UnityEngine.Object.Destroy(shootMine[i]);
                }
            }
        }
    }
}
