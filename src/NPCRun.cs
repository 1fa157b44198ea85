/*
 * Drives NPC updates from a MonoBehaviour. A coroutine loads models and advances NPCs every 0.2
 * seconds, while NPC birth, reverse traffic and view refresh repeat every 0.1 seconds after a
 * one-second delay.
 */
using UnityEngine;
using System.Collections;

public class NPCRun : MonoBehaviour
{
    void Start()
    {
        // StartCoroutine and InvokeRepeating look methods up by string name, so renaming those
        // methods stops them from running.
        StartCoroutine("TryLoadNpcModel");
        InvokeRepeating("DoUpdateNpc", 1.0f, 0.1f);
    }

    void DoUpdateNpc()
    {
        NPCBirthMgr.UpdateNpcBirth();
        NpcReverse.UpdateReverseNpc();
        NPCManager.RefreshActorNpcView();
    }

    IEnumerator TryLoadNpcModel()
    {
        while (true)
        {
            NPCManager.NpcLoadModel();
            NPCManager.NpcUpdate(0.2f);
            yield return new WaitForSeconds(0.2f);
        }
    }
}
