/*
 * Handles a chest pickup. It shows the special grab effect, records the chest's value in the
 * shared pickup list, plays the prop's sound and recycles the chest.
 */
using UnityEngine;
/// <summary>
/// 宝箱
/// 
/// </summary>
public class ChestEffect : IPropEffect
{
    public void Excute(GameObject prop)
    {
            GatFxManager.ShowSpFx();

            NormalPropBehaviour chestBehaviour = prop.GetComponent<NormalPropBehaviour>();
            int gold = chestBehaviour.Prop;
            // Each value goes into the list at most once, so picking up another chest with the
            // same value adds nothing.
            if (!PropEvent.PropGatList.Contains(gold))
            {
                PropEvent.PropGatList.Add(chestBehaviour.Prop);
            }

            PlayAudio(chestBehaviour.PropId);
            chestBehaviour.Recycle();
    }

    private void PlayAudio(int id)
    {
        int auId = CsvTable<CSVProp>.GetRow(id).SoundId;
        // A sound id of 0 in the prop table means the prop has no sound.
        if (auId == 0)
        {
            return;
        }
        AudioManager.Instance.PlayAudio(auId, -1);
    }
}
