/*
 * Object kinds NPC (0, the default) and Monster (1).
 */
using UnityEngine;

public enum ObjectType
{
	NPC = 0,
	Monster = 1,
}
