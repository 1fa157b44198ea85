/*
 * On start opens motion blur through MotionBlurMgr, and on end closes it again.
 */
using UnityEngine;

public class CameraBlur : BuffEffect
{
    public CameraBlur()
    {

    }

    public override void OnStart()
    {
        MotionBlurMgr.Instance.OpenMotionBlur();
    }
    
    public override void OnEnd()
    {
        MotionBlurMgr.Instance.CloseMotionBlur();
    }


}
