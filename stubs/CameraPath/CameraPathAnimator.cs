// Stand-in for Camera Path 3's CameraPathAnimator, written for this game: moves animationObject along the CameraPath's points at pathSpeed, then raises AnimationFinishedEvent.
using UnityEngine;

public class CameraPathAnimator : MonoBehaviour
{
	/// <summary>
	/// Only three orientation modes exist here, where Camera Path 3 has more, such as mouselook and
	/// none; custom leaves the rotation untouched in this stub, whereas Camera Path 3 uses the
	/// orientations set on the path.
	/// </summary>
	public enum orientationModes { custom, target, followpath }

	public delegate void AnimationFinishedEventHandler();

	public event AnimationFinishedEventHandler AnimationFinishedEvent;

	public Transform animationObject;
	public Transform orientationTarget;
	public orientationModes orientationMode;
	public float pathSpeed = 10f;
	public bool playOnStart;

	Vector3[] m_Points = new Vector3[0];
	float m_Distance;
	bool m_Playing;

	void Start()
	{
		if (playOnStart) Play();
	}

	public void Play()
	{
		CameraPath path = GetComponentInChildren<CameraPath>();
		if (path == null && transform.parent != null) path = transform.parent.GetComponentInChildren<CameraPath>();
		m_Points = path != null ? path.GetPoints() : new Vector3[0];
		m_Playing = true;
	}

	public void Stop()
	{
		m_Playing = false;
		m_Distance = 0f;
	}

	public void Pause()
	{
		m_Playing = false;
	}

	// value is the fraction (0..1) of the path to go to.
	public void Seek(float value)
	{
		m_Distance = value * Length();
		Move();
	}

	void Update()
	{
		if (!m_Playing) return;
		m_Distance += pathSpeed * Time.deltaTime;
		Move();
		if (m_Distance < Length()) return;
		m_Playing = false;
		if (AnimationFinishedEvent != null) AnimationFinishedEvent();
	}

	float Length()
	{
		float length = 0f;
		for (int i = 1; i < m_Points.Length; i++) length += Vector3.Distance(m_Points[i - 1], m_Points[i]);
		return length;
	}

	void Move()
	{
		if (animationObject == null || m_Points.Length == 0) return;
		float left = m_Distance;
		int i = 1;
		for (; i < m_Points.Length - 1 && left > Vector3.Distance(m_Points[i - 1], m_Points[i]); i++)
			left -= Vector3.Distance(m_Points[i - 1], m_Points[i]);
		Vector3 from = m_Points[Mathf.Min(i - 1, m_Points.Length - 1)], to = m_Points[Mathf.Min(i, m_Points.Length - 1)];
		Vector3 pos = Vector3.MoveTowards(from, to, left);
		animationObject.position = pos;
		if (orientationMode == orientationModes.target && orientationTarget != null) animationObject.LookAt(orientationTarget);
		else if (orientationMode == orientationModes.followpath && to != pos) animationObject.LookAt(to);
	}
}
