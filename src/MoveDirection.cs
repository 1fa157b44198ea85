/*
 * Move direction, with Null as 0, then Left 1 and Right 2.
 */
using UnityEngine;

public enum MoveDirection
{
	Null = 0,
	Left = 1,
	Right = 2,
}
