/*
 * Handles a time pickup. It adds the prop's stored seconds to the level clock through an event,
 * and counts a checkpoint on every trigger.
 */
using UnityEngine;

public class AddTimeEffect : IPropEffect
{
    public void Excute(GameObject prop)
    {
        prop.GetComponent<BoxCollider>().enabled = false;
        NormalPropBehaviour behaviour = prop.GetComponent<NormalPropBehaviour>();
        float time = behaviour.Prop;
        if (time > 0)
        {
            AudioManager.Instance.PlayAudio(Config.PointAudio, -1);
            // Setting the value to zero means a second trigger adds no time, but the checkpoint is
            // still counted.
            behaviour.Prop = 0;
            EventManager.TriggerEvent(EventKey.GKAddTime, false, time);
        }

        GKInfo.AddCheckPoint();
    }
}
