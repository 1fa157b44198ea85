/*
 * Drives a car along a road section by tweening its transform over a HOTween path. The lateral
 * position is handled separately as the local x offset of the first child, the car body. The tween
 * lasts section length divided by base target speed, so tween time multiplied by base speed gives
 * distance travelled. Each frame, Update ramps the current speed toward the target, maps it
 * through CarSpeedChange and writes the result to timeScale, so playback matches that speed. It
 * then moves the body sideways by steering, by a hit impulse or toward a requested offset. Inputs
 * arrive in km/h and are divided by 3.6.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class CarMove : MonoBehaviour {

	private Tweener m_Tweener;
	private Transform m_CarBody;
	private float m_BaseAccelerated;
	private float m_BaseTargetSpeed;
	private float m_BaseTurnSpeed;
    public float m_CurMoveSpee;
	private float m_CurAccelerate;
	private float m_CurTargetSpeed;
	private float m_ChangeSpeed;
	private Vector3 m_HorChange;
	private float m_CurHorSpeed;
	private float m_MaxHorSpeed;
    private float m_CenterSpeed;
    private int m_HorMoveDirection;
	private float m_HorHitSpeed;
	private int m_HitType;
	private CarWheel m_CarWheel;
	private BuffInfo m_BuffInfo;
	private bool m_InTurnRoad;
	private bool m_IsPuase = false;
	private float m_HorLen;
	private float m_HorLenSpeed = 10;
	private int m_MoveDirection = 1;
	private float m_LimitLeft = -6.4f;
	private float m_LimitRight = 6.4f;
    public float FixPlayerSpeed;   //跟随玩家速度倍数
    public float m_ReadSpeed;

    private MoveSection m_MoveSection;

	public SpeedChangeHandle m_SpeedChangeHandle;

    private CameraPathAnimator m_CameraPathAnimator;

//  路程已经完成一次了
	public FinishOneLoadHandle finishOneLoadHandle;

	/// <summary>
	/// Must run before anything that touches the body, wheel or speeds. A target speed of 0 becomes
	/// 1000 km/h, about 277.8 per second. Current speed starts at 0, so the car accelerates from
	/// rest once a tween exists.
	/// </summary>
	public void Init(float pTargetSpeed, float pAccelerated, float pTurnSpeed, SpeedChangeHandle pSpeedChangeHandle = null)
	{
		if (pTargetSpeed == 0)
			pTargetSpeed = 1000 ;
		m_BaseTargetSpeed = pTargetSpeed / 3.6f;
		m_CurTargetSpeed = m_BaseTargetSpeed;
		m_BaseAccelerated = pAccelerated / 3.6f;
		m_CurAccelerate = m_BaseAccelerated;
		m_BaseTurnSpeed = pTurnSpeed / 3.6f;
		m_SpeedChangeHandle = pSpeedChangeHandle;
		m_CarBody = transform.GetChild(0);
		m_CarWheel = m_CarBody.gameObject.AddComponent<CarWheel>();
		m_HorLen = m_CarBody.transform.localPosition.x;
        m_CurMoveSpee = 0;
        m_LRSpeed = 2;
        m_LRDriftSpeed = 0;
	}

	private bool m_hasSeek;

	/// <summary>
	/// Does nothing until a tween exists and the car is not paused. While a hit impulse is
	/// non-zero, it replaces both steering and the move toward m_HorLen.
	/// </summary>
	void Update()
	{
		if (m_IsPuase)
			return;
		
		if (m_Tweener == null)
			return;

		UpDataVerSpeed();

		if (m_HorHitSpeed == 0)
		{
			UpdateHorMove();
			UpdateHorovePoint();
		}
		else
		{
			UpdateHorHitMove();
		}
	}

    /// <summary>
    /// Target and acceleration are rebuilt from the base values on every call, so buffs never
    /// stack. For example, base 50, PerMaxSpeed 0.2 and MaxSpeed 36 give 50 + 10 + 10 = 70. The
    /// move-speed part is a one-off bump: the passed BuffInfo has it zeroed, so a later reapply
    /// (such as the InTurnRoad setter) adds nothing again.
    /// </summary>
    public void ChangeMoveBuff(BuffInfo pBuffInfo)
    {
		m_BuffInfo = pBuffInfo;
		float t_PMaxSpeed = m_BaseTargetSpeed * pBuffInfo.PerMaxSpeed ;
		m_CurTargetSpeed = m_BaseTargetSpeed +t_PMaxSpeed + pBuffInfo.MaxSpeed	/ 3.6f ;

		float t_PMaxAccelerate = m_BaseAccelerated * pBuffInfo.PerAccelerate ;
        m_CurAccelerate = m_BaseAccelerated + t_PMaxAccelerate + pBuffInfo.Accelerate / 3.6f;

        float t_PerMoveSpeed = m_CurMoveSpee * pBuffInfo.PerMoveSpeed ;
        m_CurMoveSpee += t_PerMoveSpeed + pBuffInfo.MoveSpeed / 3.6f;
        
        m_BuffInfo.PerMoveSpeed = 0;
		m_BuffInfo.MoveSpeed = 0;

		// Landing exactly on the target would make UpDataVerSpeed return early and skip the
		// timeScale update. Setting the speed one unit off forces one more ramp step, and
		// overshoot is cut to target + 1 so it settles within a frame or so.
		if (m_CurMoveSpee == m_CurTargetSpeed) { 
			m_CurMoveSpee = m_CurTargetSpeed - 1; 
		} else if (m_CurMoveSpee > m_CurTargetSpeed) {
			m_CurMoveSpee = m_CurTargetSpeed + 1; 
		}
    }

	public void PrepareMove()
	{
        // Starts on a fresh default section.
        PrepareMove(new MoveSection(0, null, true));
	}

	/// <summary>
	/// Kills the tween and destroys the parent object of the section's LinkTm, the path object.
	/// </summary>
	public void KillMove()
	{
		if (m_Tweener != null)
		{
			m_Tweener.Kill (); 
            GameObject t_GameObject = m_MoveSection.LinkTm.parent.gameObject ;
            DestroyObject(t_GameObject);
		}
		m_Tweener = null;

		InShow = false;
	}

    /// <summary>
    /// ReStartMove builds the tween, and UpDataVerSpeed then sets its timeScale at once, so the
    /// order matters.
    /// </summary>
    public void PrepareMove(MoveSection pMoveSection)
    {
		InShow = true;
        m_MoveSection = pMoveSection;

        ReStartMove();
		UpDataVerSpeed();
    }

	/// <summary>
	/// Instantiates the Road_Str prefab from Resources at pTM's position and attaches a new
	/// CameraPathAnimator to it.
	/// </summary>
	private CameraPathAnimator GetNextAni(Transform pTM)
	{
		Object t_LoadObj = Resources.Load ("RoadPoint/Road_Str");
		GameObject t_LoadGo = Instantiate (t_LoadObj) as GameObject;
		t_LoadGo.transform.position = pTM.position;

		return t_LoadGo.AddComponent<CameraPathAnimator> ();
	}

    /// <summary>
    /// Rebuilds the tween on the same section and resumes at the current time, using the re-fetched
    /// path.
    /// </summary>
    public void ResetMove()
    {
		if (m_Tweener == null)
			return;
        ReStartMove(m_Tweener.position);
    }

	/// <summary>
	/// pLastPosition below 0 means a fresh start using GetPaths. Otherwise the tween resumes at
	/// that time on ReGetPlugPath. Once Release has run, nothing is rebuilt.
	/// </summary>
	private void ReStartMove(float pLastPosition = -1)
	{
		if (m_HasRelease)
		{
			return ;
		}
		if (m_Tweener != null)
		{
			m_Tweener.Kill();
			// The path object is destroyed only on a fresh start or a resume at time 0. A resume
			// keeps it, because LinkTm's parent is reused below.
			if (pLastPosition <= 0)
			{
	            GameObject t_GameObject = m_MoveSection.LinkTm.parent.gameObject ;
	            DestroyObject(t_GameObject);
			}
		}

        PlugVector3Path t_PlugVector3Path = (pLastPosition < 0) ?
            m_MoveSection.GetPaths() : m_MoveSection.ReGetPlugPath();

		float t_SectionLenght = m_MoveSection.GetSectionLenght();
		// The duration in seconds makes tween position (seconds) multiplied by m_BaseTargetSpeed
		// equal the distance along the section, which GetPosition and SetToLen rely on.
		float t_Time = t_SectionLenght / m_BaseTargetSpeed;

		if (t_Time <= 0)
		{
			Debug.Log("car move time less 0");
		}
		
		m_Tweener = HOTween.To(transform, t_Time, new TweenParms().Prop("position", t_PlugVector3Path).Ease(EaseType.Linear));

		m_Tweener.ApplyCallback(CallbackType.OnComplete,
		                          FinshMove);

        // A fresh start begins 1/length seconds in rather than at 0. A resume first snaps the
        // transform to the path object's position.
        if (pLastPosition < 0)
            m_Tweener.position = 1.0f / m_MoveSection.GetSectionLenght();
        else
        {
            transform.position = m_MoveSection.LinkTm.parent.transform.position;
            m_Tweener.position = pLastPosition;
        }
        m_Tweener.Play();
		// With no mapped speed yet, half speed is used. Otherwise the ratio to base speed makes
		// the tween cover ground at m_ReadSpeed, and a negative m_MoveDirection plays it backward.
		if (m_ReadSpeed <= 0)
		{
			m_Tweener.timeScale = 0.5f * m_MoveDirection;
		} else {
			m_Tweener.timeScale = m_ReadSpeed / m_BaseTargetSpeed * m_MoveDirection;
		}
	}

	public void SetPathSpeed(float pValue)
	{
	}

	public void numberEvent(int p) { 
		if (isNpc) {
			Debug.Log ("point = " + p); 
		}
	}	

	/// <summary>
	/// The length is read before ReStartMove replaces the section's path. Only forward motion loops
	/// into a new tween; backward motion ends here. The callback receives the finished section's
	/// length.
	/// </summary>
	private void FinshMove()
	{
		float t_SectionLenght = moveSection.GetSectionLenght();
		if (m_MoveDirection >= 1)
        	ReStartMove();

        if (finishOneLoadHandle != null)
            finishOneLoadHandle(t_SectionLenght);
	}

	private void UpDataVerSpeed()
	{
        // A non-zero FixPlayerSpeed makes this car copy the player's speed times that factor,
        // skipping its own acceleration.
        if (FixPlayerSpeed != 0)
        {
            if (PlayerManager.GetPlayer() != null)
            {
                m_CurMoveSpee = PlayerManager.GetPlayer().GetCurMoveSpee() * FixPlayerSpeed;
            }
        }
        else
        {
            // At the target this returns before the timeScale and handler updates. Otherwise speed
            // moves by acceleration × deltaTime and is clamped so it never passes the target.
            if (m_CurMoveSpee == m_CurTargetSpeed) {
                return;
            } else if (m_CurMoveSpee < m_CurTargetSpeed) {
                m_CurMoveSpee += m_CurAccelerate * Time.deltaTime;
                if (m_CurMoveSpee > m_CurTargetSpeed) {
                    m_CurMoveSpee = m_CurTargetSpeed;
                }
            } else {
                m_CurMoveSpee -= m_CurAccelerate * Time.deltaTime;
                if (m_CurMoveSpee < m_CurTargetSpeed) {
                    m_CurMoveSpee = m_CurTargetSpeed;
                }
            }
        }
        m_ReadSpeed = CarSpeedChange.ChangeSpeed(m_CurMoveSpee);
        m_Tweener.timeScale = m_ReadSpeed / m_BaseTargetSpeed * m_MoveDirection;
		
		if (m_SpeedChangeHandle != null)
		{
            PlayerManager.playerSpeed = m_ReadSpeed ;
			// The speed is reported in km/h, rounded: 27.9 × 3.6 + 0.5 = 100.94, which becomes
			// 100. The fraction of target speed is reported too. The global player speed is
			// written only when a handler is set.
			m_SpeedChangeHandle((int)(m_CurMoveSpee * 3.6f + 0.5f), m_CurMoveSpee / m_CurTargetSpeed);
		}
	}

	public bool isNpc = false ;

	private Transform m_Link;

	private bool m_HasRelease;

	/// <summary>
	/// m_CurHorSpeed is a per-frame displacement, not multiplied by deltaTime. It moves toward
	/// MaxHorSpeed by HorCutSpeed per second without snapping, and is clamped to
	/// ±Config.MaxHorSpeed.
	/// </summary>
	private void UpdateHorMove()
	{
		if (MaxHorSpeed == 0 && m_CurHorSpeed == 0 )
			return;

		if (m_CurHorSpeed > MaxHorSpeed) {
			m_CurHorSpeed -= Config.HorCutSpeed * Time.deltaTime;
		} else {
			m_CurHorSpeed += Config.HorCutSpeed * Time.deltaTime;
		}

		if (m_CurHorSpeed > Config.MaxHorSpeed){
			m_CurHorSpeed = Config.MaxHorSpeed;
		}else if (m_CurHorSpeed < -Config.MaxHorSpeed){
			m_CurHorSpeed = -Config.MaxHorSpeed;
		}

		m_HorChange = m_CarBody.localPosition;
		m_HorChange.x += m_CurHorSpeed;
		m_HorChange.x = ToolMath.Limit(m_HorChange.x, m_LimitLeft, m_LimitRight);

		// Syncing m_HorLen to the new x makes UpdateHorovePoint, run next, return at once so it
		// does not pull the car back.
		m_HorLen = m_HorChange.x;
		m_CarBody.localPosition = m_HorChange;
	}

	private bool m_HasReduceFirst;

	public bool InShow;

	/// <summary>
	/// Applies only to the player. It halves the target speed. The first call on a non-straight
	/// road also cuts current speed to 60%, but not below the new target. The flag is cleared by
	/// ResetSpeed.
	/// </summary>
	private void ReduceSpeed(object[] args = null)
	{
		if (isNpc)
			return;
		m_CurTargetSpeed = m_BaseTargetSpeed * 0.5f;
		PlayerManager.GetPlayer().playerAnimator.PlayFrictionAnim();

		if ( !m_HasReduceFirst && PlayerManager.GetPlayer().InRoadType != RoadType.Straight)
		{
			m_HasReduceFirst = true;
			ReduceCurSpeed(0.6f);
			if (m_CurMoveSpee < m_CurTargetSpeed)
			{
				m_CurMoveSpee = m_CurTargetSpeed;
			}
			PlayerManager.GetPlayer().playerAnimator.PlayFrictionAnim();
		}
	}

    private void ResetSpeed(object[] args)
    {
		m_HasReduceFirst = false;
		// The base target is restored only when no buffs are active, so an active buff keeps its
		// own target.
		if (BuffManager.Instnace.GetBuffCount() == 0)
		{
			m_CurTargetSpeed = m_BaseTargetSpeed;
		}
    }

	/// <summary>
	/// m_HitType is opposite in sign to the impulse, so drag always pulls it toward 0 and clamps
	/// there. Once it reaches 0, Update switches back to normal steering. Here speed is per second,
	/// and steering speed is zeroed so steering restarts from rest.
	/// </summary>
	private void UpdateHorHitMove()
	{
		if (m_HitType > 0) {
			m_HorHitSpeed += Config.HorHitDrag * Time.deltaTime;
			if (m_HorHitSpeed > 0){
				m_HorHitSpeed = 0;
			}
		} else {
			m_HorHitSpeed -= Config.HorHitDrag * Time.deltaTime;
			if (m_HorHitSpeed < 0){
				m_HorHitSpeed = 0;
			}
		}

		m_HorChange = m_CarBody.localPosition;
		m_HorChange.x += m_HorHitSpeed * Time.deltaTime;
		m_HorChange.x = ToolMath.Limit(m_HorChange.x, m_LimitLeft, m_LimitRight);

		m_HorLen = m_HorChange.x;
		m_CurHorSpeed = 0;
		m_CarBody.localPosition = m_HorChange;
	}

    /// <summary>
    /// Eases the body x toward m_HorLen at m_HorLenSpeed per second, clamped to ±9, which is wider
    /// than the steering limits.
    /// </summary>
    private void UpdateHorovePoint()
    {
        if (m_HorLen == m_CarBody.localPosition.x)
            return;

        m_HorChange = m_CarBody.localPosition;
        if (m_HorLen > m_CarBody.localPosition.x)
        {
            m_HorChange.x += m_HorLenSpeed * Time.deltaTime;
            if (m_HorChange.x > m_HorLen)
            {
                m_HorChange.x = m_HorLen;
            }
        }
        else
        {
            m_HorChange.x -= m_HorLenSpeed * Time.deltaTime;
            if (m_HorChange.x < m_HorLen)
            {
                m_HorChange.x = m_HorLen;
            }
        }
        m_HorChange.x = ToolMath.Limit(m_HorChange.x, -9, 9);
        m_CarBody.localPosition = m_HorChange;
    }
		
	/// <summary>
	/// For example, pSpeed 5 gives m_HitType -1, so drag subtracts from 5 until it reaches 0.
	/// </summary>
	public void SetHorHitMove(float pSpeed)
	{
		m_HorHitSpeed = pSpeed;
		m_HitType = pSpeed > 0 ? -1 : 1;
	}

	private float CurHorSpeed
	{
        get
        {
            return m_CurHorSpeed * m_HorMoveDirection + m_CenterSpeed;
        }
    }

    private float m_LRSpeed;
    private float m_LRDriftSpeed;
    private float m_DriftSpeed;

	/// <summary>
	/// A non-zero drift speed overrides both the steering speed and the curve centre push.
	/// </summary>
	private float MaxHorSpeed
	{
		get
		{
			if (m_LRDriftSpeed != 0)
			{
				return m_LRDriftSpeed*  m_HorMoveDirection ;
			}
			return m_LRSpeed * m_HorMoveDirection + m_CenterSpeed;
		}
	}

	public void SetHorSpeed(float pSpeed)
	{
        // The cast truncates, so 0.7 becomes 0 and steering target stops; pass -1, 0 or 1.
        m_HorMoveDirection = (int)pSpeed;
	}

	public void SetDriftSpeed(float pDriftSpeed)
	{
		m_LRDriftSpeed= pDriftSpeed;
	}

    public void SetLRSpeed(float pSpeed)
    {
        m_LRSpeed = pSpeed;
    }

    /// <summary>
    /// The push toward the curve centre scales with speed, for example 40 / 400 = 0.1 per frame. It
    /// is positive for left curves and negative for everything else.
    /// </summary>
    public void StartCenterMove(RoadType pRoadType)
    {
        if (pRoadType == RoadType.LeftCurve)
        {
            m_CenterSpeed = m_CurMoveSpee / 400;
        }
        else
        {
            m_CenterSpeed = -m_CurMoveSpee / 400;
        }
    }

    public void StopCenterMove()
    {
        m_CenterSpeed = 0;
    }

    public void ReduceCurSpeed(float pPercent)
    {
        m_CurMoveSpee *= pPercent;
    }
	public void ReduceFitSpeed(float pPercent)
	{
			m_CurMoveSpee = m_CurTargetSpeed * pPercent;
	}

	/// <summary>
	/// The inverse of GetPosition: distance ÷ base speed gives the tween time. The body is shifted
	/// sideways in its own space, and m_HorLen is synced so it is not eased back.
	/// </summary>
	public void SetToLen(float pRoadLen, float pVerDis = 0)
    {
		if (m_Tweener == null)
			return;

		m_Tweener.position = pRoadLen/ m_BaseTargetSpeed;

        m_CarBody.Translate(new Vector3(pVerDis, 0, 0));
        m_HorLen = m_CarBody.transform.localPosition.x;
    }
		
    /// <summary>
    /// With pToMaxSpeed, speed starts one unit below the target, so the ramp finishes almost at
    /// once.
    /// </summary>
    public void StartMove(bool pToMaxSpeed = false)
    {
		m_Tweener.Play();
		if (pToMaxSpeed)
		{
			m_CurMoveSpee = m_CurTargetSpeed - 1;
		}
    }

	public void StopMove()
	{
		m_IsPuase = true;
		m_Tweener.Pause ();
		m_CarWheel.InTurn = false;
	}

	/// <summary>
	/// Unlike StopMove, the tween keeps playing at its last timeScale; only the speed and lateral
	/// updates stop.
	/// </summary>
	public void StopMoveTemp()
	{
		m_IsPuase = true;
		m_CarWheel.InTurn = false;
	}

    public float GetPosition()
    {
		if (m_Tweener == null)
			return 0;
        // Returns the distance travelled along the section: tween seconds × base speed.
        return m_Tweener.position * m_BaseTargetSpeed;
    }

    public bool InTurnRoad
	{
		get{
			return m_InTurnRoad;
		}
		// Reapplies the current buff, or an empty one, so targets are recomputed from base values.
		set{
            m_InTurnRoad = value;
            if (m_BuffInfo == null)
            {
                m_BuffInfo = new BuffInfo();
            }
            ChangeMoveBuff(m_BuffInfo);
		}
	}

    public int GetBodyDirection()
    {
        // Returns the direction back toward the centre: -1 when right of or at centre, 1 when
        // left.
        if (m_CarBody.transform.localPosition.x >= 0)
        {
            return -1;
        }
        return 1;
    }

	public void Puase(bool pIsPuase)
	{
		// The flag is set even when there is no tween.
		m_IsPuase = pIsPuase;
		if (m_Tweener == null)
			return;
		if (pIsPuase) {
			m_Tweener.Pause ();
		} else {
			m_Tweener.Play ();
		}
		m_CarWheel.InTurn = !pIsPuase;
	}

	public void HorMoveTo(float pHorLen, float pSpeed = 10)
	{
		pHorLen = ToolMath.Limit(pHorLen, -9, 9);
		m_HorLen = pHorLen;
		m_HorLenSpeed = pSpeed;	
	}

	public float GetCurMoveSpeed()
	{
		return m_CurMoveSpee;
	}

    public void SetCurMoveSpeed(float pSpeed)
    {
        m_CurMoveSpee = pSpeed;
        m_ReadSpeed = CarSpeedChange.ChangeSpeed(m_CurMoveSpee);
        // Maps the speed the same way as UpDataVerSpeed but leaves out m_MoveDirection.
        m_Tweener.timeScale = m_ReadSpeed / m_BaseTargetSpeed;
    }
	
	public void TurnFrontWheel(RoadType pRoadType)
	{
		// Left gives -1, right gives 1 and any other road type 0; CarWheel scales this by its
		// maximum angle.
		m_RoadType = pRoadType;
		float t_Angle = 0;
        if (m_RoadType == RoadType.LeftCurve)
        {
            t_Angle = -1;
        }
        else if (m_RoadType == RoadType.RightCurve)
        {
            t_Angle = 1;
        }
		
		m_CarWheel.TurnFrontWheel(t_Angle);
	}

	/// <summary>
	/// Clears the hit impulse, unpauses, recentres the body and stops following the player's speed.
	/// </summary>
	public void ResetHorLen()
	{
		m_HorHitSpeed = 0;
		m_IsPuase = false;
		m_HorLen = 0;
		Vector3 t_Pos = m_CarBody.localPosition;
		t_Pos.x = 0;
		m_CarBody.localPosition = t_Pos;
        FixPlayerSpeed = 0;
	}

	public float CurTargetSpeed
	{
		get{
			return m_CurTargetSpeed * 3.6f;
		}
	}

    /// <summary>
    /// Takes km/h and sets speed one unit below the target so UpDataVerSpeed keeps updating.
    /// </summary>
    public void ResetCurMaxSpeed(float pMaxSpeed)
    {
        m_CurTargetSpeed = pMaxSpeed / 3.6f;
		m_CurMoveSpee = m_CurTargetSpeed - 1;
    }

	private RoadType m_RoadType;

	private FxLoder m_SlideFx;

	private Transform m_CarWheelL;
	private Transform m_CarWheelR;

	/// <summary>
	/// m_HasRelease permanently stops ReStartMove from building new tweens. The path object is
	/// destroyed only if the whole chain exists.
	/// </summary>
	public void Release()
	{
		m_HasRelease = true;
		if (m_Tweener != null)
		{
			m_Tweener.Kill();
			if (m_MoveSection != null && m_MoveSection.LinkTm != null && 
				m_MoveSection.LinkTm.parent != null)
			{
				GameObject t_GameObject = m_MoveSection.LinkTm.parent.gameObject ;
				DestroyObject(t_GameObject);
			}
		}
		m_Tweener = null;
	}

	public MoveSection moveSection {
		get {
			return m_MoveSection;
		}
	}

	public float GetHorLenght()
	{
		if (m_CarBody == null)
			return 0 ;
		return m_CarBody.transform.localPosition.x;
	}

	public void SetMoveDirection(int pDirection)
	{
		m_MoveDirection = pDirection;
		// Sets an immediate half-speed timeScale; the next UpDataVerSpeed replaces it with the
		// mapped speed.
		if (m_Tweener != null)
			m_Tweener.timeScale = pDirection *0.5f ;
	}

	public float CurAccelerate
	{
		get{
			return m_CurAccelerate;
		}
	}

	public float HorLen
	{
		get{ return m_HorLen;}
	}

	public void SpeedScale(float pScale)
	{
		m_CurTargetSpeed = m_BaseTargetSpeed * pScale;
	}

	private MoveSection m_LastMoveSection;
	private float m_LastHorLen;
	private float m_LastPoint;

	/// <summary>
	/// Saves time, lateral offset and section so BackToMove can return to them. The tween is killed
	/// directly rather than through KillMove, so the saved section's path object survives. The car
	/// then restarts at the origin on a default section.
	/// </summary>
	public void ChangeToMove()
	{
		m_LastPoint = m_Tweener.position;
		m_LastHorLen = GetHorLenght();
		m_LastMoveSection = m_MoveSection;

		m_MoveSection = null;
		if (m_Tweener != null)
			m_Tweener.Kill ();
		m_Tweener = null;
		transform.position = Vector3.zero;

		PrepareMove ();

		ResetHorLen ();
	}

	public void BackToMove()
	{
		// KillMove destroys the temporary section's path object before the saved section is
		// rebuilt from its first segment and its time and lateral offset are restored.
		KillMove ();

		transform.position = m_LastMoveSection.LinkTm.parent.position;
		m_LastMoveSection.SetToFirstLoad ();
		PrepareMove (m_LastMoveSection);
		m_Tweener.position = m_LastPoint;
		m_CarBody.Translate(new Vector3(m_LastHorLen, 0, 0));
		m_HorLen = m_CarBody.transform.localPosition.x;
		m_LastMoveSection = null;
	}

	/// <summary>
	/// Narrows the limit on the side the body is on to its current x; for example, x = -3 stops
	/// further movement left. OutHorLimit restores ±6.4.
	/// </summary>
	public void InHorLimit()
	{
		float t_HorLimit = m_CarBody.transform.localPosition.x;
		if (t_HorLimit < 0) {
			m_LimitLeft = t_HorLimit;
		} else {
			m_LimitRight = t_HorLimit;
		}
	}

	public void OutHorLimit()
	{
		m_LimitLeft = -6.4f;
		m_LimitRight= 6.4f;
	}

	public void SetActorHorLimit()
	{
		m_LimitLeft= -5.4f;
		m_LimitRight= 5.4f;
	}

	public void FitToPosition(Vector3 pPosition)
	{
		float t_SectionLenght = m_MoveSection.GetSectionLenght();
		// The result is used as a fraction of the tween duration: 0.5 on a section lasting 4
		// seconds jumps to 2 seconds.
		float t_Position = CarDispose.GetInRoadPoint(m_Tweener, pPosition);

		float t_Time = t_SectionLenght / m_BaseTargetSpeed;

		t_Time *= t_Position;

		m_Tweener.GoTo(t_Time);

		m_CarBody.position = pPosition;
        m_HorLen = m_CarBody.transform.localPosition.x;
        
		Vector3 t_P = m_CarBody.transform.localPosition;

		// The body's world position is taken from pPosition, but its local height is then forced
		// to 0.6.
		t_P.y = 0.6f;

		m_CarBody.transform.localPosition = t_P;

        // Resumes at half the target speed.
        m_CurMoveSpee = m_CurTargetSpeed / 2;

        m_Tweener.PlayForward();

	}
}
