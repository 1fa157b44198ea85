/*
 * Area-effect weapon that fires through one ShootAOEMono per fire point. The constructor loads the
 * ammunition row named by the spec. The first Shoot attaches and initialises the components, and
 * every Shoot then fires all of them. StopShoot halts them and Unload halts and destroys them,
 * both skipping components already gone.
 */
using System;
using UnityEngine;

public class WeaponAOE : Weapon
{
    protected ShootAOEMono[] shootAOEMono;

    public WeaponAOE(WeaponSpec spec)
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
        // Components are created only once, so FirePoint and FireFxPoint must be set before the
        // first Shoot; effect point i is paired with fire point i.
        if (shootAOEMono == null)
        {
            shootAOEMono = new ShootAOEMono[FirePoint.Length];
            for (int i = 0; i < FirePoint.Length; i++)
            {
                shootAOEMono[i] = FirePoint[i].gameObject.AddComponent<ShootAOEMono>();
                shootAOEMono[i].ammunitionData = ammunitionData;
                shootAOEMono[i].FirePoint = FirePoint[i];
                shootAOEMono[i].FireFxPoint = FireFxPoint[i];
                shootAOEMono[i].Init();
            }
        }
        for (int i = 0; i < FirePoint.Length; i++)
            shootAOEMono[i].Shoot();
    }

    public override void StopShoot()
    {
        if (shootAOEMono != null)
        {
            for (int i = 0; i < FirePoint.Length; i++)
            {
                // Unity's bool conversion is false for destroyed components.
                if (shootAOEMono[i])
                    shootAOEMono[i].StopShoot();
            }
        }
    }

    //卸载武器
    public override void Unload()
    {
        if (shootAOEMono != null)
        {
            for (int i = 0; i < FirePoint.Length; i++)
            {
                if (shootAOEMono[i])
                {
                    shootAOEMono[i].StopShoot();
                    UnityEngine.Object.Destroy(shootAOEMono[i]);
                }
            }
        }
    }
}
