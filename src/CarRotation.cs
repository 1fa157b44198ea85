/*
 * Yaws and rolls the car's model, the grandchild found by Init, toward target angles, using
 * Mathf.Lerp with factor 2 × deltaTime each frame. The approach is exponential rather than linear.
 * Yaw aims for the drift angle while drifting and otherwise the steering angle. Roll tilts ±15
 * degrees only while flying with a player present and a CharacterController on this object;
 * otherwise it eases back to 0. Without a player or controller, world z rotation is zeroed
 * instead. Init must run before Update.
 */
using UnityEngine;

public class CarRotation : MonoBehaviour {

	private Transform m_Body;
	private bool m_InDrift;
	private float m_DriftAngle;
	private float m_MaxTurnAngle;
	private float m_TargetAngle;
	private float m_CurAngle;

	private float m_CurAngleZ;
	private float m_DriftTurn;

	private MoveType m_MoveType;

	private bool m_CanTurn;
	//初始化
	public void Init()
	{
		m_Body = transform.GetChild(0).GetChild(0);
		m_CurAngle = m_Body.localRotation.eulerAngles.y;
		m_CurAngleZ = m_Body.localRotation.eulerAngles.z;
		m_TargetAngle = m_Body.localRotation.eulerAngles.y;
	}

	/// <summary>
	/// Drift overrides steering, so StopTurn during a drift has no visible effect until StopDrift.
	/// </summary>
	private float TargetAngle
	{
		get{
			return m_InDrift ? m_DriftTurn : m_TargetAngle;
		}
	}

	void Update () {
		UpdateRotation();
	}

	//更新旋转
	private void UpdateYaxisRotation()
	{
		if (m_CurAngle == TargetAngle)
			return;

		m_CurAngle = Mathf.Lerp(m_CurAngle, TargetAngle, 2 * Time.deltaTime);
		// Writes x and z as 0; UpdateZaxisRotation runs next and restores z from m_CurAngleZ.
		m_Body.localRotation = Quaternion.Euler(new Vector3(0, m_CurAngle, 0));
	}

	//更新旋转
	private void UpdateZaxisRotation()
	{
		if ( PlayerManager.GetPlayer() == null || this.gameObject.GetComponent<CharacterController>() == null)
			return ;
		int t_Direction = PlayerManager.GetPlayer().GetRotationDirectionOfRole();
		//车辆不飞行的情况下不转车身
		if (!Fly.isInFly)
		{
			t_Direction = 0;
		}
		
		float t_RotationAngle = 15;
		// A negative direction tilts to +15 and a positive one to -15; any other value eases to 0.
		if (t_Direction < 0) {
			m_CurAngleZ = Mathf.Lerp(m_CurAngleZ, t_RotationAngle, 2 * Time.deltaTime);
		} else if (t_Direction > 0) {
			m_CurAngleZ = Mathf.Lerp(m_CurAngleZ, -t_RotationAngle, 2 * Time.deltaTime);
		} else if (t_Direction == 0) {
			// Snaps to 0 within 0.0001, since the lerp alone would approach 0 without settling on
			// it.
			if (m_CurAngleZ < 0.0001f && m_CurAngleZ > -0.0001f)
			{
				m_CurAngleZ = 0;
			} else {
				m_CurAngleZ = Mathf.Lerp(m_CurAngleZ, 0, 2 * Time.deltaTime);
			}
		}

		m_Body.localRotation = Quaternion.Euler(new Vector3(m_Body.localEulerAngles.x , m_Body.localEulerAngles.y, m_CurAngleZ));
	}

	//更新旋转
	private void UpdateRotation()
	{
		UpdateYaxisRotation();
		UpdateZaxisRotation();
		if ( PlayerManager.GetPlayer() == null || this.gameObject.GetComponent<CharacterController>() == null)
		{
			m_Body.rotation = Quaternion.Euler(new Vector3(m_Body.eulerAngles.x, m_Body.eulerAngles.y, 0));
		}
	}

	/// <summary>
	/// Left steering is a positive yaw, while a left drift is a negative one; both require
	/// SetCanTurn(true).
	/// </summary>
	public void EnterTurnLeft()
	{
		if (m_CanTurn)
			m_TargetAngle = Config.LRTurnAngle;
	}

	public void EnterTurnRight()
	{
		if (m_CanTurn)
			m_TargetAngle = -Config.LRTurnAngle;
	}

	public void StopTurn()
	{
		m_TargetAngle = 0;
	}

	public void StartDrift(MoveType pMoveType)
	{
		// A repeated call with the same type returns early, so the drift audio starts only once
		// per change.
		if (m_MoveType== pMoveType)
			return;
		m_MoveType= pMoveType;
		m_InDrift = true;
		AudioManager.Instance.PlayAudio(Config.DriftAudio, -1);
		if (m_MoveType== MoveType.Left)
		{
			m_DriftTurn = - Config.DriftTurnAngle;
		}else if (m_MoveType== MoveType.Right)
		{
			m_DriftTurn = Config.DriftTurnAngle;
		}else{
			Debug.LogError("error type:" + pMoveType);
		}
	}

	public void StopDrift()
	{
		// Stopping when not drifting does nothing, so the audio is stopped at most once.
		if (!m_InDrift)
			return;
		m_MoveType= MoveType.None;
		AudioManager.Instance.StopAudio(Config.DriftAudio);
		m_DriftTurn = 0;
		m_InDrift = false;
	}

	public bool InDrift
	{
		get{
			return m_InDrift;
		}
	}

	public void SetCanTurn(bool pCanTurn)
	{
		m_CanTurn = pCanTurn;
	}
}
