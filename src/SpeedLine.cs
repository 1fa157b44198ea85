/*
 * Shows the SpeedLine camera effect while the buff runs and hides it when the buff ends.
 */
using UnityEngine;

public class SpeedLine : BuffEffect
{
    public SpeedLine()
    {
    }
    
    public override void OnStart()
    {
        CameraEffectMgr.Instance.Show(CameraEffect.SpeedLine);
    }
    
    public override void OnEnd()
    {
        CameraEffectMgr.Instance.Hide(CameraEffect.SpeedLine);
    }


}
