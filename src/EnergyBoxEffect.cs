/*
 * Handles an energy box pickup. It shows the special grab effect, plays the prop's table sound,
 * records the pickup by prop id and recycles the box.
 */
using UnityEngine;

public class EnergyBoxEffect : IPropEffect
{
    public void Excute(GameObject prop)
    {
        NormalPropBehaviour energyBoxBehaviour = prop.GetComponent<NormalPropBehaviour>();
        GatFxManager.ShowSpFx();

        PlayAudio(energyBoxBehaviour.PropId);
        GKManager.PickupProp(energyBoxBehaviour.PropId);
        energyBoxBehaviour.Recycle();
    }

    private void PlayAudio(int id)
    {
        int auId = CsvTable<CSVProp>.GetRow(id).SoundId;
        if(auId == 0)
        {
            return;
        }
        AudioManager.Instance.PlayAudio(auId, -1);
    }
}
