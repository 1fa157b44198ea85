/*
 * When the finish line is hit, it turns off the line's collider and stops the level with
 * GKManager.GKStop(false).
 */
using UnityEngine;

public class FinishLineEffect : IPropEffect
{
    public void Excute(GameObject prop)
    {
        prop.GetComponent<BoxCollider>().enabled = false;
        GKManager.GKStop(false);
    }
}
