/*
 * Bullet weapon that fires through one ShootBulletMono per fire point. It loads its ammunition row
 * in the constructor, then builds and initialises the components on the first Shoot and reuses
 * them afterwards. Unload first stops them all, then destroys every component still alive.
 */
using System;
using UnityEngine;

public class WeaponBullet : Weapon
{
    protected ShootBulletMono[] shootBullet;

    public WeaponBullet(WeaponSpec spec)
        : base(spec)
    {
        ammunitionData = CsvTable<AmmunitionData>.GetRow(weaponSpec.GetAmmunitionId());
    }

    public override void SetWeaponModel()
    {
        ILoadWeaponModel loadKeBalance = new LoadTwoWeapon();
        // Loads the spec's model together with the ammunition row's WeaponFxId, which relies on
        // the row loaded in the constructor.
        loadKeBalance.LoadModel(weaponSpec.GetModelId(), ammunitionData.WeaponFxId);
    }

    //武器发射
    public override void Shoot()
    {
        if (shootBullet == null)
        {
            // One component per fire point, each given the effect point at the same index.
            shootBullet = new ShootBulletMono[FirePoint.Length];
            for (int i = 0; i < FirePoint.Length; i++)
            {
                shootBullet[i] = FirePoint[i].gameObject.AddComponent<ShootBulletMono>();
                shootBullet[i].ammunitionData = ammunitionData;
                shootBullet[i].FirePoint = FirePoint[i];
                shootBullet[i].FireFxPoint = FireFxPoint[i];
                shootBullet[i].Init();
            }
        }
        for (int i = 0; i < FirePoint.Length; i++)
            shootBullet[i].Shoot();
    }

    public override void StopShoot()
    {
        if (shootBullet != null)
        {
            for (int i = 0; i < FirePoint.Length; i++)
            {
                if (shootBullet[i])
                    shootBullet[i].StopShoot();
            }
        }
    }

    //卸载武器
    public override void Unload()
    {
        // Stopping runs as a separate pass before any component is destroyed.
        StopShoot();
        if (shootBullet != null)
        {
            for (int i = 0; i < FirePoint.Length; i++)
            {
                if (shootBullet[i])
                {
                    UnityEngine.Object.Destroy(shootBullet[i]);
                }
            }
        }
    }
}
