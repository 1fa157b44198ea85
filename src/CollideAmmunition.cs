/*
 * Passes collisions with objects tagged MonsterBullet to the AmmunitionEvent given at
 * construction; args[0] must be a Collision, and other tags are ignored.
 */
using UnityEngine;

public class CollideAmmunition : ICollide {
    AmmunitionEvent m_AmmunitionEvent;
    public CollideAmmunition (AmmunitionEvent ammunitionEvent) {
        m_AmmunitionEvent = ammunitionEvent;
    }
    public void Collide (params object[] args) {
        Collision other = ((Collision)args[0]);
        if (other.gameObject.CompareTag("MonsterBullet"))
        {
            m_AmmunitionEvent.DoAmmunitionEvent(other);
        }
    }
}
