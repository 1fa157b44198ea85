/*
 * Locks input on entry and waits for NearNpc, which sets the NPC's beOverTake, calls
 * GKManager.GKPause(true), finishes the step and unlocks input.
 */
using UnityEngine;
using System.Xml;
public class ActNearNpc : ActionBase
{
    public ActNearNpc(int pStoryId, int pIndex,XmlNode pNode)
    {

    }

    public override void EntryAction()
    {
        base.EntryAction();
        Test.lockInput = true;

    }

    public override void NearNpc(int pNpcId)
    {
        NPCObject tmpNpc = NPCManager.GetNpcObject(pNpcId);
        tmpNpc.beOverTake = true;
        GKManager.GKPause(true);
        StoryManager.FinishAction(storyId, actionIndex, 0);
        Test.lockInput = false;

    }
}
