/*
 * Special event kinds Shoot (1) and Coin (2); zero is unnamed.
 */
using UnityEngine;

public enum SpecialEventType
{
    Shoot = 1,
    Coin = 2
}
