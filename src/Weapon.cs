/*
 * Abstract base for one mounted weapon. It keeps the spec given to the constructor and the
 * ammunition row that each subclass constructor loads. It also keeps the fire and effect
 * transforms, which callers assign before shooting. Subclasses implement Shoot, StopShoot and
 * Unload.
 */
using UnityEngine;

public abstract class Weapon
{
    protected WeaponSpec weaponSpec;
    protected AmmunitionData ammunitionData;
    Transform[] firePoint;
    Transform[] fireFxPoint;

    public abstract void SetWeaponModel();

    public Weapon(WeaponSpec weaponSpec)
    {
        this.weaponSpec = weaponSpec;
    }

    public Transform[] FirePoint
    {
        get { return firePoint; }
        set { firePoint = value; }
    }

    public Transform[] FireFxPoint
    {
        get { return fireFxPoint; }
        set { fireFxPoint = value; }
    }

    /// <summary>
    /// Both id getters read the ammunition row, so they need a subclass constructor to have loaded
    /// it.
    /// </summary>
    public int[] GetFirePointId()
    {
        return ammunitionData.FirePointId;
    }

    public int[] GetFireFxPointId()
    {
        return ammunitionData.FireFxPoint;
    }

    public void SetFirePoint(Transform[] f)
    {
        this.firePoint = f;
    }

    public void SetFireFxPoint(Transform[] f)
    {
        this.FireFxPoint = f;
    }

    //武器发射
    public abstract void Shoot();

    //停止发射武器
    public abstract void StopShoot();

    //卸载武器
    public abstract void Unload();
}
