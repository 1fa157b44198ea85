/*
 * Declares the state field of a police-type NPC; no behavior is defined here.
 */
using UnityEngine;

public class NPCPolice
{
    private bool m_InPlayerFront;   // 检测是否在玩家前方
}
