/*
 * Missile weapon that fires through one component per fire point, typed as ShootAmmunitionMono. On
 * the first Shoot it picks ShootMonsterMissile when the spec's class is Monster and
 * ShootMissileMono otherwise. It then wires and initialises each with the ammunition row from
 * construction, and later calls reuse them. SetWeaponModel loads nothing.
 */
using System;
using UnityEngine;

public  class WeaponMissile : Weapon
{
    protected ShootAmmunitionMono[] shootMissile;

    public WeaponMissile(WeaponSpec spec)
        : base(spec)
    {
        ammunitionData = CsvTable<AmmunitionData>.GetRow(weaponSpec.GetAmmunitionId());
    }

    public override void SetWeaponModel()
    {
    }

    //武器发射
    public override void Shoot()
    {
        if (shootMissile == null)
        {
            shootMissile = new ShootAmmunitionMono[FirePoint.Length];
            for (int i = 0; i < FirePoint.Length; i++)
            {
                // The class check runs per fire point, but the spec is the same for all, so every
                // component gets the same type.
                if (weaponSpec.GetClass() == WeaponClass.Monster)
                {
                    shootMissile[i] = FirePoint[i].gameObject.AddComponent<ShootMonsterMissile>();
                }
                else
                {
                    shootMissile[i] = FirePoint[i].gameObject.AddComponent<ShootMissileMono>();
                }
                // Both component types are set up through the shared base members, so the rest of
                // the class handles them alike.
                shootMissile[i].ammunitionData = ammunitionData;
                shootMissile[i].FirePoint = FirePoint[i];
                shootMissile[i].FireFxPoint = FireFxPoint[i];
                shootMissile[i].Init();
            }
        }
        for (int i = 0; i < FirePoint.Length; i++)
            shootMissile[i].Shoot();
    }

    public override void StopShoot()
    {
        if (shootMissile != null)
        {
            for (int i = 0; i < FirePoint.Length; i++)
            {
                if (shootMissile[i])
                    shootMissile[i].StopShoot();
            }
        }
    }

    //卸载武器
    public override void Unload()
    {
        if (shootMissile != null)
        {
            for (int i = 0; i < FirePoint.Length; i++)
            {
                if (shootMissile[i])
                {
                    shootMissile[i].StopShoot();
                    UnityEngine.Object.Destroy(shootMissile[i]);
                }
            }
        }
    }
}
