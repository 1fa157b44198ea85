/*
 * Moves one monster by its local position: a forward run along z of a given length, plus sideways
 * lane moves, either random full-range sweeps or, for bosses, event-driven runs of single-lane
 * steps that fire PlaceMine. The coroutines share the position and lane fields, and the pause flag
 * freezes their movement without ending them.
 */
using UnityEngine;
using System.Collections;

public class MonsterMove : MonoBehaviour {
	private float m_MoveLen;   //移动长度
	private float m_MoveSpeed; //移动速度
	private bool m_InMove;     //是否移动
	private float m_PosX;      //x坐标 
	private float m_PosZ;      //z坐标  
	private float m_PosY;      //y坐标
	private float m_HorLen;    //横向移动坐标
	private bool m_InHorMove;  //是否正在横向移动
	private bool m_CanHorMove = true;
	private float m_HorMoveSpeed; //横向移动速度
	private int m_HorMoveProb;    //左右移动的概率
	private float m_HorMDTime;    //隔多久后需要再判断左右移动
	private int m_MinX;    //怪物移动的最左侧范围的路数
	private int m_MaxX;    //怪物移动的最右侧范围的路数

	private int m_CurStep;   
	private int m_MinStep = 2 ;   //一次横向移动最少的步长
	private int m_MaxStep = 8;    //一次横向移动最多的步长
	private int m_CurLane;  //当前路径
	private MoveDirection m_Direction;  //当前方向

	private bool isNormalMove = true;      //普通横向移动
	private bool isSkillMove = false;      //技能横向移动
	private MosterType m_Type;
	private Monster m_Monster;

	/// <summary>
	/// Pause only sets this flag; the loops keep yielding but leave the position unchanged while it
	/// is set.
	/// </summary>
	private bool m_IsPause;     //游戏是否暂停
	
	/// <summary>
	/// 向前移动指定长度
	/// </summary>
	public void MoveToLen(float pMoveLen,float pMoveSpeed) {
		//最大移动长度
		m_MoveLen = pMoveLen;
		//移动速度 
		m_MoveSpeed = pMoveSpeed;

		// Flipping the speed keeps each step the same sign as the remaining length, so a negative
		// length moves toward +z.
		if (m_MoveLen < 0)
			m_MoveSpeed *= -1;

		m_InMove = true;	
		StopCoroutine("DoMoveLen");
		StartCoroutine( "DoMoveLen" );
	}

	public void SetMoveHor(Monster pMonster,bool runAtOnce) {

		m_Monster = pMonster;
		m_CanHorMove = runAtOnce;
		m_HorMoveProb = pMonster.HorMoveProb;
		m_HorMDTime = pMonster.HorMDTIme;
		m_HorMoveSpeed = pMonster.HorMoveSpeed;
		SetSideRange (pMonster.ID);
		m_Direction = MoveDirection.Null;
		// NormalMoveHor starts only for a positive probability; m_CanHorMove, taken from
		// runAtOnce, still gates each roll.
		if(m_HorMoveProb > 0)
			StartCoroutine ("NormalMoveHor");
	}

	public void SetBossEvent() {
		m_Type = MosterType.Boss;
		EventManager.RegisterEvent(EventKey.ChangeMove,new EventHandle(ChangeMove),false);
	}

	/// <summary>
	/// args[0] enables normal sweeps and args[1] a skill run; both coroutines are stopped first so
	/// neither runs twice.
	/// </summary>
	private void ChangeMove(object[] args) {
		isNormalMove = (bool)args[0];
		isSkillMove = (bool)args[1];
		StopCoroutine("NormalMoveHor");
		StopCoroutine("SkillMoveHor");
		if(isNormalMove){
			StartCoroutine("NormalMoveHor");
		}
		if(isSkillMove){
			isSkillMove = true;
			StartCoroutine("SkillMoveHor");
		}
	}
	
	private void OnDestroy() {
		if(m_Type == MosterType.Boss) {
			EventManager.RemoveEvent(EventKey.ChangeMove,new EventHandle(ChangeMove));
		}
	}
	
	private IEnumerator DoMoveLen() {
		float _moveStep = 0f;
		m_PosY = transform.localPosition.y;
		m_PosZ = transform.localPosition.z;
		
		while( m_InMove && m_MoveLen != 0f ) {
			if(!m_IsPause) {
				m_PosX = transform.localPosition.x;
				
				//计算移动
				_moveStep = m_MoveSpeed * Time.deltaTime;
				
				// The clamp makes the last step equal the remainder so m_MoveLen reaches exactly
				// 0; e.g. length 5 at speed 10 and deltaTime 0.02 moves 0.2 per frame, and a final
				// 0.1 is taken whole.
				if (Mathf.Abs (m_MoveLen) < Mathf.Abs (_moveStep))
					_moveStep = m_MoveLen;
				
				m_PosZ = transform.localPosition.z - _moveStep;
				
				transform.localPosition = new Vector3(m_PosX,m_PosY,m_PosZ);
				
				m_MoveLen -= _moveStep;
			}
			yield return null;
		}
		
		m_InMove = false;
		
		// When the forward run ends, OnEnterFinish is posted with this object and component if
		// isExitListener returns true.
		if(BossEventNotificationCenter.GetInstance().isExitListener())
			BossEventNotificationCenter.GetInstance().PostNotification("OnEnterFinish", null, new EventArgsData( new object[] { gameObject,this}));
	}
	
	private IEnumerator SkillMoveHor() {
		while (true) {
			if(isSkillMove){
				
				// Random.Range excludes its integer upper bound, so a skill run takes 2 to 8
				// single-lane steps.
				m_CurStep = Random.Range(m_MinStep,m_MaxStep + 1);
				
				m_CurLane = GetCurLane();
				//限制横移范围
				m_Direction = GetDirection();
				
				while (m_CurStep > 0) {
					
					m_PosX = transform.localPosition.x;
					m_PosY = transform.localPosition.y;
					
					AdjustDirection();		
					
					while (m_PosX != m_HorLen) {
						if(!m_IsPause){
							// Lerp with t = speed × deltaTime closes that fraction of the
							// remaining gap each frame, e.g. speed 5 at 0.02 s closes 10%; the
							// snap within 0.01 is what lets the exact-equality loop end.
							m_PosX = Mathf.Lerp(transform.localPosition.x, m_HorLen, m_HorMoveSpeed * Time.deltaTime);
							
							if(Mathf.Abs(m_PosX - m_HorLen) <= 0.01f) {
								//怪物位移，只允许留在特定的路
								m_PosX = m_HorLen;
								m_CurLane = RoadPosManager.GetSingleton().Getlane(m_PosX);
							}
							m_PosZ = transform.localPosition.z;
							
							transform.localPosition = new Vector3(m_PosX,m_PosY,m_PosZ);
							
						}
						yield return null;	
					}
					// Each finished step fires PlaceMine with the lane just reached.
					EventManager.TriggerEvent(EventKey.PlaceMine,false,m_CurLane);
					m_CurStep--;
					
				}	
				// Clearing the flag leaves the coroutine idling until ChangeMove requests another
				// run.
				isSkillMove = false;
			}
			yield return null;
		}
	}
	
	private IEnumerator NormalMoveHor() {
		while(isNormalMove){
			// A roll every m_HorMDTime seconds decides whether to sweep; a sweep goes all the way
			// to the m_MinX or m_MaxX lane point, turning round when the monster is already at
			// that edge.
			m_InHorMove = ToolMath.InProb(m_HorMoveProb,100);
			
			
			if (m_InHorMove && m_CanHorMove) {
				
				m_CurLane =GetCurLane();
				//限制横移范围
				MoveDirection direction = GetDirection();
				
				if(direction == MoveDirection.Left) {
					if(m_CurLane - 1 >= m_MinX) {
						m_HorLen = SceneDispose.LanePointList[m_MinX];
					}
					else {
						direction = MoveDirection.Right;
						m_HorLen = SceneDispose.LanePointList[m_MaxX];
					}
				}
				else {
					if(m_CurLane + 1 <= m_MaxX) {
						m_HorLen = SceneDispose.LanePointList[m_MaxX];
					}
					else {
						direction = MoveDirection.Left;
						m_HorLen = SceneDispose.LanePointList[m_MinX];
					}
				}
				
				while (m_PosX != m_HorLen) {
					if(!m_IsPause){
						m_PosY =transform.localPosition.y;
						// Normal sweeps use half the configured horizontal speed.
						m_PosX = Mathf.Lerp(transform.localPosition.x,m_HorLen, m_HorMoveSpeed/2* Time.deltaTime);
						
						if(Mathf.Abs(m_PosX - m_HorLen) <= 0.01f) {
							//怪物位移，只允许留在特定的路
							m_PosX = m_HorLen;
							m_Direction = direction;
						}
						m_PosZ = transform.localPosition.z;
						
						transform.localPosition = new Vector3(m_PosX,m_PosY,m_PosZ);
					}
					yield return null;	
				}	
				m_InHorMove = false;	
			}
			yield return new WaitForSeconds(m_HorMDTime);
		}
	}
	
	//获取当前所在路数
	private int GetCurLane() {
		m_PosX = transform.localPosition.x;			
		return RoadPosManager.GetSingleton().Getlane(m_PosX);
	}	
	
	//获取移动方向
	private MoveDirection GetDirection() {
		// Right is chosen at the m_MinX end, Left at the m_MaxX end, and a random direction from
		// ProbabilityTool otherwise.
		MoveDirection direction = MoveDirection.Right;

		if (m_CurLane == RoadPosManager.GetSingleton().Getlane (m_MinX)) {
			direction = MoveDirection.Right;

		} else if (m_CurLane == RoadPosManager.GetSingleton().Getlane (m_MaxX)){

			direction = MoveDirection.Left;

		}else if(m_CurLane != RoadPosManager.GetSingleton().Getlane (m_MaxX) || m_CurLane == RoadPosManager.GetSingleton().Getlane (m_MinX)){
			//用Random生成1或0
			direction = ProbabilityTool.GetMoveDirection();
		}
		return direction;
	}
	
	//动态调整方向
	private void AdjustDirection() {
		// Targets the adjacent lane point and turns back at the range bounds; e.g. with m_MinX 1
		// and m_MaxX 3, lane 1 heading Left turns Right toward lane 2.
		if(m_Direction == MoveDirection.Left) {
			if(m_CurLane - 1 >= m_MinX) {
				m_HorLen = SceneDispose.LanePointList[m_CurLane - 1];
			}
			else {
				m_Direction = MoveDirection.Right;
				m_HorLen = SceneDispose.LanePointList[m_CurLane + 1];
			}
		}
		else {
			if(m_CurLane + 1 <= m_MaxX) {
				m_HorLen = SceneDispose.LanePointList[m_CurLane + 1];
			}
			else {
				m_Direction = MoveDirection.Left;
				m_HorLen = SceneDispose.LanePointList[m_CurLane - 1];
			}	
		}
	}
	
	//设置横向冲撞范围
	public void SetSideRange(int id) {
		// MinX and MaxX from the Monster CSV row are lane indices into SceneDispose.LanePointList.
		m_MinX = CsvTable<Monster>.GetRow (id).MinX;
		m_MaxX = CsvTable<Monster>.GetRow (id).MaxX;
	}
	
	//不允许横向移动
	public void SetCanHorMove(bool pCanHorMove) {
		m_CanHorMove = pCanHorMove;
	}
	
	//暂停移动
	public void Pause(bool pIsPause) {
		//设置暂停
		m_IsPause = pIsPause;
	}
}
