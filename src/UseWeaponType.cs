/*
 * Who uses the weapon; WeaponStrategy acts only on Player.
 */
using UnityEngine;

public enum UseWeaponType
{
    Player = 1,
    Monster =2
}
