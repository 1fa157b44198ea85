/*
 * Each collision first reaches PlayerObject.CollisionEnter or CollisionExit and is then handled by
 * the other object's name. A RoadSide object starts the side scrape and its effect, and raises
 * CollideRoadSideEnter outside special sections. EnterTurn takes the road type from the parent's
 * SceneSet and marks the player as in a turn, and LevelTurn switches back to straight road. Every
 * entered collision then goes to the car, prop and ammunition handlers built in Awake, in that
 * order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家碰撞处理脚本 on the player's car body: hands each hit to the game's collide handlers and to
/// the player object (road side, turns, road marks).
/// </summary>
public class PlayerEvent : MonoBehaviour
{
    private List<ICollide> m_EnterList;
    private ICollide m_CollideExit;

    void Awake()
    {
        m_EnterList = new List<ICollide>();
        m_EnterList.Add(new CollideCar());
        m_EnterList.Add(new CollideProp());
        // CollideAmmunition gets the AmmunitionEvent on this same object, or null when there is
        // none.
        m_EnterList.Add(new CollideAmmunition(GetComponent<AmmunitionEvent>()));
        m_CollideExit = new CollideExit();
    }

    void OnCollisionEnter(Collision pCollision)
    {
        PlayerObject tPlayer = PlayerManager.GetPlayer();
        // GetPlayer is null before ResetPlayer and once a cleared player's car is destroyed, so
        // the hit is ignored.
        if (tPlayer == null)
        {
            return;
        }
        tPlayer.CollisionEnter(pCollision);
        string tName = pCollision.gameObject.name;
        if (tName.StartsWith("RoadSide"))
        {
            PlayerSideWipe.CollideRoadSide(true);
            tPlayer.cPlayerSideWipe.PlayFx();
            if (!SectionMgr.inSpecial)
            {
                EventManager.TriggerEvent(EventKey.CollideRoadSideEnter, false);
            }
        }
        else if (tName.Equals("EnterTurn"))
        {
            SceneSet tSceneSet = pCollision.transform.parent.gameObject.GetComponent<SceneSet>();
            if (tSceneSet != null)
            {
                tPlayer.InRoadType = tSceneSet.roadType;
                tPlayer.InTurnRoad = true;
            }
        }
        else if (tName.Equals("LevelTurn"))
        {
            tPlayer.InRoadType = RoadType.Straight;
            tPlayer.InTurnRoad = false;
        }
        foreach (ICollide tCollide in m_EnterList)
        {
            tCollide.Collide(pCollision);
        }
    }

    void OnCollisionExit(Collision pCollision)
    {
        PlayerObject tPlayer = PlayerManager.GetPlayer();
        if (tPlayer == null)
        {
            return;
        }
        tPlayer.CollisionExit(pCollision);
        m_CollideExit.Collide(pCollision);
    }

    /// <summary>
    /// 道路里程标记: passing a road mark moves the player's distance and section on.
    /// </summary>
    void OnTriggerEnter(Collider pCollider)
    {
        PlayerObject tPlayer = PlayerManager.GetPlayer();
        ScenePoint tScenePoint = pCollider.GetComponent<ScenePoint>();
        // A trigger counts only when its collider carries a ScenePoint, and its world y rotation
        // is passed on with the road length and section.
        if (tPlayer == null || tScenePoint == null)
        {
            return;
        }
        tPlayer.FinishMoveOneLoad(tScenePoint.RoadLen, tScenePoint.sectionIndex, pCollider.transform.eulerAngles.y);
    }
}
