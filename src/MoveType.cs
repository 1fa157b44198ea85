/*
 * Move type: None 0, Left 1, Right 2; None is the default.
 */
using UnityEngine;

public enum MoveType
{
	None = 0,
	Left = 1,
	Right = 2
}
