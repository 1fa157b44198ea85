/*
 * Holds one shared NPC constant, NpcViewLen, equal to 200.
 */
using UnityEngine;

public class NPCConst
{
	public const float NpcViewLen = 200.0f;
}
