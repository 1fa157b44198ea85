/*
 * Weapon class: Car (0, the default) or Monster (1).
 */
using UnityEngine;

public enum WeaponClass
{
    Car,
    Monster
}
