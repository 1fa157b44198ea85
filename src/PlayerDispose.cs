using UnityEngine;

/// <summary>
/// 玩家数据解释器
/// </summary>
public class PlayerDispose
{
    /// <summary>
    /// The player's sideways offset on the road, measured like an NPC's (the car body's local x).
    /// </summary>
    public static float GetPlayerHorLen()
    {
        return PlayerManager.GetPlayer().CarBody.transform.localPosition.x;
    }
}
