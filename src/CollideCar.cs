/*
 * Handles the player car's collisions by reading ObjectData from the hit object's parents and
 * routing each one to overtaking, CollideMonster or CollideNpc. Overtake boxes are hidden first
 * and never reach the monster or NPC handlers.
 */
using UnityEngine;


public class CollideCar : ICollide {
    CollideNpc m_CollideNpc;
    CollideMonster m_CollideMonster;
    public CollideCar () {
        m_CollideNpc = new CollideNpc ();
        m_CollideMonster = new CollideMonster ();
    }
    public void Collide (params object[] args) {
        Collision other = ((Collision)args[0]);
        ObjectData pObjectData = other.gameObject.GetComponentInParent<ObjectData>();

        if (pObjectData == null)
        {
            return;
        }
        
        bool isOverTakeObject = other.gameObject.name.Equals(CarConst.OverTakeBox);
        
        if (isOverTakeObject)
        {
            NPCManager.HideOverTake(other.gameObject);
        }
        // Outside sprint, objects with param 0 are overtaken. Under phantom, any such object is
        // overtaken, its NPC collider is disabled and the collision ends; otherwise only an
        // overtake box counts. While sprinting, a hit overtake box is just hidden.
        if (!BuffManager.Instnace.IsSprint() && pObjectData.param == 0)
        {
            if (BuffManager.Instnace.isPhantom)
            {
                OverTakeCar.TryOverTake(pObjectData.objectId);
                var npc = NPCManager.GetNpcObject(pObjectData.objectId);
                if (npc == null)
                {
                    return;
                }
                npc.Collider.enabled = false;
                return;
            }
            else
                if (isOverTakeObject)
                {
                    OverTakeCar.TryOverTake(pObjectData.objectId);
                }
        }
        if (isOverTakeObject)
        {
            
            return;
        }
        if (pObjectData.objectType == ObjectType.Monster)
        {
            m_CollideMonster.Execute(pObjectData.objectId);
        }
        else if (pObjectData.objectType == ObjectType.NPC)
        {
            GameObject pThisColliderObj = null;
            // The car's own collider from the first contact tells CollideNpc whether the head hit;
            // it stays null when there are no contacts.
            if (other.contacts.Length > 0)
            {
                pThisColliderObj = other.contacts[0].thisCollider.gameObject;
            }
            m_CollideNpc.Execute(pObjectData, pThisColliderObj);
        }
    }
}
