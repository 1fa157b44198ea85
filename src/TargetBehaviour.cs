/*
 * Slides a missile lock target sideways toward the player's lane and reports through CallBack once
 * it settles. Start picks a lane one step toward the player, then runs DoMoveLane to ease the
 * target there. Alongside it, DoCheckChange watches for about one second of frame time and
 * retargets if the player changes lane.
 */
using UnityEngine;
using System.Collections;

public class TargetBehaviour : MonoBehaviour {
	private float m_PosX;
	private float m_LaneX;
	private float m_MoveSpeed = 2f;
	private int TargetLane;
	private bool m_CanChangeTarget;
	private bool m_CanTurnMove;
	public int Id;
	public int PlayerLane;
	public int CurLane;	
	public LockCallBack CallBack;
	void Start () {
		m_CanChangeTarget = true;
		m_CanTurnMove = true;
		SetTargetLane ();
		MoveLane ();
		StartCoroutine("DoCheckChange");
	}
	private void SetTargetLane(){
		// For example, PlayerLane 2 with CurLane 0 gives TargetLane 1, while equal lanes keep the
		// target where it is.
		if (PlayerLane == CurLane) {
			TargetLane = CurLane;
		} else if (PlayerLane > CurLane) {
			TargetLane = CurLane + 1;
		} else if (PlayerLane < CurLane) {
			TargetLane = CurLane - 1;
		}
		m_LaneX = SceneDispose.LanePointList [TargetLane];
	}

	//锁定过程中检测玩家换道
	private void CheckTargetLane(){
		if (RoadPosManager.GetSingleton().GetPlayerLane() == PlayerLane)
			return;
		// Cleared before retargeting, so only the first lane change seen is followed.
		m_CanChangeTarget = false;

		PlayerLane = RoadPosManager.GetSingleton().GetPlayerLane();
		if(PlayerLane > TargetLane){
			TargetLane++;
		}else if(PlayerLane < TargetLane){
			TargetLane--;
		}
		m_LaneX = SceneDispose.LanePointList [TargetLane];
		StopCoroutine ("DoMoveLane");
		MoveLane ();
	}

	private void MoveLane(){
		StartCoroutine ("DoMoveLane");
	}

	IEnumerator DoMoveLane(){
		m_PosX = transform.localPosition.x;
		while(m_LaneX != m_PosX){
			// Closes m_MoveSpeed*deltaTime of the remaining gap each frame, e.g. 2*0.02 gives 4%,
			// and snaps once within 0.1 so that the loop ends.
			m_PosX = Mathf.Lerp(transform.localPosition.x,m_LaneX,m_MoveSpeed*Time.deltaTime);
			if(Mathf.Abs(m_PosX - m_LaneX)<= 0.1f){
				m_PosX = m_LaneX;
			}
			transform.localPosition = new Vector3(m_PosX,transform.localPosition.y,transform.localPosition.z);
			yield return null;
		}
		CallBack (Id, gameObject);
	}

	IEnumerator DoCheckChange(){
		float _startTime = Time.deltaTime;
		while (_startTime <=1) {
			if(m_CanChangeTarget)
				CheckTargetLane();
			_startTime += Time.deltaTime;
			yield return null;
		}
	}
}
