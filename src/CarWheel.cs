/*
 * Spins the car's wheels and steers the front ones. Start collects wheel transforms under this
 * object by the names in the CarConst lists. Update spins each wheel 20 degrees per frame, so the
 * rate depends on frame rate. Front wheels also yaw toward the angle set by TurnFrontWheel.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarWheel : MonoBehaviour {

	private List<Transform> m_WheelList;

	private List<Transform> m_FrontWheelList;

	private Transform m_Wheel;

	private float m_CurAngle;

	private float m_TargetAngle;

	private int m_TurnAngle;

	private bool m_InTurn = true;

	/// <summary>
	/// The lists are created here, so AddWheel must come after Start. Front wheels are turned only
	/// if they also appear in the main list.
	/// </summary>
	public void Start()
	{
		m_WheelList = new List<Transform>();
		m_FrontWheelList = new List<Transform>();

		foreach (string t_WheelName in CarConst.WheelList)
		{
			Transform t_GetChild = ToolDispose.GetChild(transform, t_WheelName);
			if (t_GetChild != null)
			{
				m_WheelList.Add( t_GetChild);
			}
		}

		foreach (string t_WheelName in CarConst.FrontWheelList)
		{
			Transform t_GetChild = ToolDispose.GetChild(transform, t_WheelName);
			if (t_GetChild != null)
			{
				m_FrontWheelList.Add( t_GetChild);
			}
		}

		InTurn = true;
	}

	public void AddWheel(Transform pWheelTransform)
	{
		m_WheelList.Add( pWheelTransform );
	}

	public void TurnFrontWheel(float pAngle)
	{
		// The input is -1, 0 or 1 from CarMove, scaled to the configured maximum angle.
		m_TargetAngle = pAngle * Config.WheeMaxTurnAngle;
	}
		
	public bool InTurn {
		get {
			return m_InTurn;
		}
		set {
			m_InTurn = value;
		}
	}

	//更新旋转
	void Update () {
		if (!InTurn)
			return;
		
		m_TurnAngle += 20;
		m_TurnAngle %= 360;

		for (int i = 0;i < m_WheelList.Count; ++i )
		{
			m_Wheel = m_WheelList[i];
			if (! m_FrontWheelList.Contains( m_Wheel) )
			{
				m_Wheel.localRotation = Quaternion.Euler(new Vector3( m_TurnAngle ,0 ,0 ));
			} else {
				// All front wheels share one angle, so it is lerped once per front wheel each
				// frame: two front wheels advance it twice.
				m_CurAngle = Mathf.Lerp(m_CurAngle, m_TargetAngle, Time.deltaTime* 0.3f);
				m_WheelList[i].localRotation = Quaternion.Euler(new Vector3( m_TurnAngle , m_CurAngle ,0 ));
			}
		}
	}
}
