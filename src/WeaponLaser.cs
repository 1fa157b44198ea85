/*
 * Laser weapon built on ShootLaserMono components, one per fire point. Construction loads the
 * ammunition row from the spec's ammunition id. The first Shoot adds the components to the fire
 * point objects, hands each its ammunition row and matching effect point, and calls Init. Every
 * Shoot then fires them all.
 */
using System;
using UnityEngine;

public class WeaponLaser:Weapon
{
    /// <summary>
    /// 枪口喷射的炽光
    /// </summary>
    protected ShootLaserMono[] shootLaser;

    public WeaponLaser(WeaponSpec spec)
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
        if (shootLaser == null)
        {
            // The component array is sized from FirePoint at first use, and later loops still
            // iterate by FirePoint.Length, so the fire point array should keep its length
            // afterwards.
            shootLaser = new ShootLaserMono[FirePoint.Length];
            for (int i = 0; i < FirePoint.Length; i++)
            {
                shootLaser[i] = FirePoint[i].gameObject.AddComponent<ShootLaserMono>();
                shootLaser[i].ammunitionData = ammunitionData;
                shootLaser[i].FirePoint = FirePoint[i];
                shootLaser[i].FireFxPoint = FireFxPoint[i];
                shootLaser[i].Init();
            }
        }
        for (int i = 0; i < FirePoint.Length; i++)
            shootLaser[i].Shoot();
    }

    public override void StopShoot()
    {
        if (shootLaser != null)
        {
            for (int i = 0; i < FirePoint.Length; i++)
            {
                if (shootLaser[i])
                    shootLaser[i].StopShoot();
            }
        }
    }
    //卸载武器
    public override void Unload()
    {
        // A weapon never shot has no components, so Unload then does nothing.
        if (shootLaser != null)
        {
            for (int i = 0; i < FirePoint.Length; i++)
            {
                if (shootLaser[i])
                {
                    shootLaser[i].StopShoot();
                    UnityEngine.Object.Destroy(shootLaser[i]);
                }
            }
        }
    }
}
