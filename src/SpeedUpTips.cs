/*
 * On start plays the SpeedUp HUD entry at the player's hit point, skipped when no hit point is
 * found; ending does nothing.
 */
using UnityEngine;

public class SpeedUpTips : BuffEffect
{
    public SpeedUpTips()
    {
    }
    
    public override void OnStart()
    {
        Transform hitpoint = PlayerManager.GetPlayer().GetHitPonit();
        if (hitpoint)
        {
            HUDRoot.Instance.Play(RaceMissileType.SpeedUp, hitpoint);
        }
    }
    
    public override void OnEnd()
    {
        
    }


}
