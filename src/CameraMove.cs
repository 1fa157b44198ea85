/*
 * Starts camera movement through CamerFollow when the buff begins and stops it when the buff ends.
 */
using UnityEngine;

public class CameraMove : BuffEffect
{
    public CameraMove()
    {
    }

    public override void OnStart()
    {
        CamerFollow.StartMove();
    }

    public override void OnEnd()
    {
        CamerFollow.StopMove();
    }
}
