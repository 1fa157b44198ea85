/*
 * Declares a racer NPC's car layer and ray-hit flag fields, with no behavior.
 */
using UnityEngine;

public class NPCRacer
{
    private int m_CarLayer;
    private bool m_RayHitNpc;
}
