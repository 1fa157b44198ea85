/*
 * Photo side: Left (0, the default) or Right (1).
 */
using UnityEngine;

public enum PhotoPos
{
	Left = 0,
	Right = 1
}
