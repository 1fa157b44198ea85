/*
 * Handles a nitrogen pickup. It adds the prop's value to the nitrous amount, recycles the prop and
 * counts the pickup.
 */
using UnityEngine;

public class NitrogenEffect : IPropEffect
{
    public void Excute(GameObject prop)
    {
        NormalPropBehaviour behaviour = prop.GetComponent<NormalPropBehaviour>();
        int nitrogen = behaviour.Prop;
        NitrogenMgr.Instance.AddNitrous(nitrogen);
        behaviour.Recycle();

        GKInfo.AddNitrogen();
    }
}
