/*
 * Drag direction, left (1) or right (2); zero names no member.
 */
using UnityEngine;

public enum DragDirection
{
	Left = 1,
	Right = 2
}
