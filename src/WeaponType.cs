using UnityEngine;

public enum WeaponType
{
    /// <summary>
    /// Null is 0; PlayerUseWeapon handles only 1, 2, 3 and 7.
    /// </summary>
    Null = 0,
    Bullet = 1,
    Laser = 2,
    MonsterMissile = 3,
    MonsterLaser = 4,
    Transform = 5,
    Mine = 6,
    AOE = 7,
}
