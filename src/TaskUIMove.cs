/*
 * Keeps the scrolled task panel between y 0 and m_MaxY, checked every frame. Past the top it turns
 * off SpringPanel and moves the panel and its clip offset back at 4000 units per second. Below 0
 * it snaps straight to 0. The limits are set only in Start, from the view active at that moment.
 */
using UnityEngine;

public class TaskUIMove : MonoBehaviour {
	public UIPanel Panel;
	public UIScrollView ScrollView;
	float m_MaxY;
	float m_MinY;
	Vector3 m_MaxPos;
	Vector3 m_MinPos;
	Vector3 m_MaxOffset;
	Vector3 m_MinOffset;

	void Start () 
	{
		SetBorder();
	}

	void Update () 
	{
		ResetPanel();
	}

	public void SetBorder()
	{
		if(TaskMgr.Instance.taskView == TaskView.Achieve)
		{
			// With 8 achievements the top limit is 500, and the clip offset there is (0,-600),
			// since the offset is -y-100.
			m_MaxY = (TaskMgr.Instance.mapAchieveCount - 3) * 100;
		}
		else if(TaskMgr.Instance.taskView == TaskView.Mission)
		{
			m_MaxY = 0;
		}
		m_MinY = 0;
		m_MaxPos = new Vector3(transform.localPosition.x, m_MaxY, transform.localPosition.z);
		m_MinPos = new Vector3(transform.localPosition.x, m_MinY, transform.localPosition.z);
		m_MaxOffset = new Vector2(0, -m_MaxY-100f);
		m_MinOffset = new Vector2(0, -m_MinY-100f);
	}

	void ResetPanel()
	{
		if(transform.localPosition.y > m_MaxY)
		{
			gameObject.GetComponent<SpringPanel>().enabled = false;
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, m_MaxPos, Time.deltaTime*4000f);
			Panel.clipOffset =  Vector2.MoveTowards(Panel.clipOffset, m_MaxOffset, Time.deltaTime*4000f);
		}
		if(transform.localPosition.y < m_MinY)
		{
			gameObject.GetComponent<SpringPanel>().enabled = false;
			transform.localPosition = new Vector3(transform.localPosition.x, 0f, transform.localPosition.z);
			Panel.clipOffset =  m_MinOffset;
		}
	}
}
