/*
 * Four kinds; Pursue is 200, while the rest are 1 to 3.
 */
using UnityEngine;

public enum NAType
{
	Elude = 1,
	Block = 2,
	Pursue = 200,
	Race = 3,
}
