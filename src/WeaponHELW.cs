/*
 * High-energy weapon that keeps one ShootHELWMono per fire point. The components are created on
 * the first Shoot from the ammunition row loaded at construction and initialised before firing.
 * Later Shoot calls reuse the same components. SetWeaponModel loads the spec's model with the
 * ammunition's effect id.
 */
using System;
using UnityEngine;

public  class WeaponHELW : Weapon
{
    /// <summary>
    /// 枪口喷射的炽光
    /// </summary>
    protected ShootHELWMono[] shootLaser;

    public WeaponHELW(WeaponSpec spec)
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
            // FirePoint and FireFxPoint have to be assigned first; FireFxPoint needs an entry for
            // each fire point index.
            shootLaser = new ShootHELWMono[FirePoint.Length];
            for (int i = 0; i < FirePoint.Length; i++)
            {
                shootLaser[i] = FirePoint[i].gameObject.AddComponent<ShootHELWMono>();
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
                // Entries that Unity has destroyed test false and are skipped.
                if (shootLaser[i])
                    shootLaser[i].StopShoot();
            }
        }
    }
    //卸载武器
    public override void Unload()
    {
        if (shootLaser != null)
        {
            for (int i = 0; i < FirePoint.Length; i++)
            {
                if (shootLaser[i])
                {
                    // Each component is stopped right before it is destroyed, one at a time.
                    shootLaser[i].StopShoot();
                    UnityEngine.Object.Destroy(shootLaser[i]);
                }
            }
        }
    }
}
