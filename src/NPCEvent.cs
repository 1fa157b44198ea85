/*
 * Collision handling for one NPC car. Each contact first runs road-marker handling, which acts
 * only for actor NPCs, and prop handling, then deals with contact against another NPC. Actor NPCs
 * react to named road colliders by drifting or scraping the roadside, and role NPCs collect random
 * boxes.
 */
using UnityEngine;

//游戏碰撞处理脚本
public class NPCEvent: MonoBehaviour
{
    public NPCObject npcObject;
    void OnCollisionEnter(Collision pCollision)
	{
		this.CollisionRoad(pCollision);
        this.CollideProp(pCollision);
		// The other body's ObjectData, searched up through its parents, tells whether it belongs
		// to an NPC.
		ObjectData objData = pCollision.gameObject.GetComponentInParent<ObjectData>();

		if(objData == null)
			return;

		if(objData.objectType != HideObjectType.NPC)
			return;

		if(pCollision.gameObject.name.Equals(CarConst.OverTakeBox))
			return;

		// pNpc is the NPC that was hit, not this one. Actor NPCs only slow and turn if they are
		// roles, while normal NPCs receive HitNpc with 99999.
		NPCObject pNpc = NPCManager.GetNpcObject(objData.objectId);
		if(pNpc == null)
			return;
		if(pNpc.IsActor)
		{
			if(pNpc.IsRole)
			{
				pNpc.ReduceCurSpeed(0.1f);
				pNpc.NPCAnimator.PlayTurnAnim();
			}
			return;
		}
		
		if(!pNpc.IsActor)
		{
			pNpc.HitNpc(99999, false, true);
		}
	}
    
    #region method
    private void CollisionRoad(Collision pCollision)
    {
        if (this.npcObject == null 
            || !this.npcObject.IsActor)
            return;
        string collisionName = pCollision.gameObject.name;
        if (collisionName.Equals("EnterTurn"))
        {
            SceneSet sceneSet = pCollision.transform.parent.gameObject.GetComponent<SceneSet>();
            if (sceneSet == null)
                return;
            this.npcObject.inRoadType = sceneSet.roadType;
            // When the NPC needs to hit the roadside, it moves there instead of drifting.
            // Otherwise, any road type except LeftCurve drifts right.
            if (this.npcObject.NeedHitRoadsize())
            {
                this.npcObject.MoveToRoadSize();
                return;
            }
            if (sceneSet.roadType == RoadType.LeftCurve)
                this.npcObject.EnterDrift(MoveType.Left);
            else
                this.npcObject.EnterDrift(MoveType.Right);
        }
        else if (collisionName.Equals("LevelTurn"))
        {
            this.npcObject.LevelDrift();
        }
        //撞
        else if (collisionName.Equals("RoadSideL"))
        {
            this.npcObject.HitRoadsize(MoveType.Left);
			// Leaving the roadside is scheduled after the NPC's stayRoadSideTime.
			TimeManager.AddTimeBack(this.LeaveRoadSize, 0f, this.npcObject.stayRoadSideTime, 1);
        }
        else if (collisionName.Equals("RoadSideR"))
        {
            this.npcObject.HitRoadsize(MoveType.Right);
			TimeManager.AddTimeBack(this.LeaveRoadSize, 0f, this.npcObject.stayRoadSideTime, 1);
        }
    }
	
	private void LeaveRoadSize(object args)
	{
		this.npcObject.LeaveRoadSize();
		// The callback removes itself from TimeManager after it runs.
		TimeManager.RemoveTimeBack(this.LeaveRoadSize);
	}
    
    private void CollideProp(Collision pCollision)
    {
        if (npcObject == null)
            return;
        PropObject prop = pCollision.gameObject.GetComponent<PropObject>();
        if (prop)
        {
            if (prop.Type == PickUpHandleType.FinishLine)
            {
				// Only a finish line carrying NPCActorEvent stops its check and the level.
				NPCActorEvent npcActorEvent = pCollision.gameObject.GetComponent<NPCActorEvent>();
				if (npcActorEvent)
				{
					//停止关卡
					npcActorEvent.StopCheck();
					GKManager.GKStop(false);
				}

            }
            else if (prop.Type == PickUpHandleType.RangeBox
                && this.npcObject.IsRole)
            {
                // Random boxes are collected only by role NPCs, which recycle the box before
                // picking up the prop.
                RandomBoxBehaviour de = pCollision.gameObject.GetComponent<RandomBoxBehaviour>();
                if (de)
                {
                    de.Recycle();
                }
                this.npcObject.PickProp();
            }
        }
    }
    #endregion
}
