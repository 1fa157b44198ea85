/*
 * A car type with only one named value, AllCar, set to -1.
 */
using UnityEngine;

public enum CarType
{
    AllCar = -1,
}
