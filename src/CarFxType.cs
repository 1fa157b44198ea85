/*
 * Car effect kinds; None is 0, so it is the default value.
 */
using UnityEngine;

public enum CarFxType
{
	Straight = 1,
	Drift = 2,
	None = 0,
}
