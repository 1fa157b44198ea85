/*
 * Handles an acceleration pickup. It turns off every box collider on the prop, applies the buff
 * whose id is the prop's value, and then destroys the prop through a timer callback.
 */
using UnityEngine;

public class AccelerateEffect : IPropEffect
{
    public void Excute(GameObject prop)
    {      
        BoxCollider[] boxList = prop.GetComponents<BoxCollider>();
        foreach (BoxCollider trigger in boxList)
            trigger.enabled = false;
        NormalPropBehaviour behaviour = prop.GetComponent<NormalPropBehaviour>();
        int buffId = behaviour.Prop;
        BuffManager.Instnace.UseBuff(buffId, 0);

        TimeManager.AddTimeBack(Recycle, 0, 1, 1, prop);
    }

    public void Recycle(params object[] args)
    {
        GameObject prop = (GameObject)args[0];
        MonoBehaviour.Destroy(prop);

        // Recycle removes itself as a callback after destroying the prop, so it does not fire
        // again.
        TimeManager.RemoveTimeBack(Recycle);
    }
}
