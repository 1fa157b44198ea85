/*
 * Reacts to a collision with any object whose name starts with RoadSide. When a player exists, it
 * clears the road-side contact through PlayerSideWipe and, outside special sections, raises
 * CollideRoadSideExit with false.
 */
using UnityEngine;
using System;

public class CollideExit : ICollide {
    public CollideExit () {
    }
    public void Collide (params object[] args) {
        Collision other = ((Collision)args[0]);
        string pName = other.gameObject.name;
        if (pName.StartsWith("RoadSide"))
        {
            PlayerObject pPlayerObject = PlayerManager.GetPlayer();
            if (pPlayerObject == null)
            {
                return;
            }
            PlayerSideWipe.CollideRoadSide(false);
            if (!SectionMgr.inSpecial)
            {
                EventManager.TriggerEvent(EventKey.CollideRoadSideExit, false);
            }
        }
    }
}
