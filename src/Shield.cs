/*
 * Sets BuffManager's isShield while the buff runs and clears it when the buff ends.
 */
using UnityEngine;

public class Shield : BuffEffect
{
    public Shield()
    {

    }

    public override void OnStart()
    {
        BuffManager.Instnace.isShield = true;
    }

    public override void OnEnd()
    {
        BuffManager.Instnace.isShield = false;
    }


}
