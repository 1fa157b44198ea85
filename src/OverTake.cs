/*
 * On start adds atbs.ot to the buff MaxSpeed; ending leaves the value raised.
 */
using UnityEngine;

public class OverTake : BuffEffect
{
    public OverTake()
    {

    }

    public override void OnStart()
    {
        BuffManager.Instnace.GetBuffInfo().MaxSpeed += PeiJianDispose.instance.atbs.ot;
    }

    public override void OnEnd()
    {
        
    }


}
