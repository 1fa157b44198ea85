/*
 * On start plays the SpeedCut HUD entry at the player's hit point when one is found; ending does
 * nothing.
 */
using UnityEngine;

public class SpeedCutTips : BuffEffect
{
    public SpeedCutTips()
    {
    }

    public override void OnStart()
    {
        Transform hitpoint = PlayerManager.GetPlayer().GetHitPonit();
        if (hitpoint)
        {
            HUDRoot.Instance.Play(RaceMissileType.SpeedCut, hitpoint);
        }
    }

    public override void OnEnd()
    {

    }


}
