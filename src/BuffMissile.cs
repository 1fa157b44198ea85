/*
 * On start calls ShootManager.UseWeapon(3006, 1); ending the buff does nothing.
 */
using UnityEngine;

public class BuffMissile : BuffEffect
{
    public BuffMissile()
    {

    }

    public override void OnStart()
    {
        ShootManager.Instance.UseWeapon(3006, 1);
    }

    public override void OnEnd()
    {
        
    }


}
