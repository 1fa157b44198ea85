/*
 * Turns this object toward the main camera each late frame at its own height, so it only yaws.
 */
using UnityEngine;

public class LookCameraHor : MonoBehaviour 
{
	private Transform m_CameraTransform;

	private Vector3 m_Target;

	void Start () 
	{
		m_CameraTransform = Camera.main.transform;
	}
	

	void LateUpdate () 
	{
		if (m_CameraTransform == null)
			return;
		m_Target = m_CameraTransform.position;
		
		m_Target.y = this.gameObject.transform.position.y;
		transform.LookAt(m_Target);
	}
}
