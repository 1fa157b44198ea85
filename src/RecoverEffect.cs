/*
 * Handles a healing pickup. It shows the special grab effect, raises the player's HP by the prop's
 * value, sets the game UI's damage to the negative of that value, plays the table sound and
 * recycles the prop.
 */
using UnityEngine;

public class RecoverEffect : IPropEffect
{
    public void Excute(GameObject prop)
    {
        GatFxManager.ShowSpFx();

        NormalPropBehaviour behaviour = prop.GetComponent<NormalPropBehaviour>();
        PlayerManager.GetPlayer().HP += behaviour.Prop;
        UIManager.GetUI<UIGame>().damage = -behaviour.Prop;
        PlayAudio(behaviour.PropId);
        behaviour.Recycle();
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
