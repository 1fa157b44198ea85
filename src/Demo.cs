/*
 * Moves this object forward endlessly along spawned road segments. Start records the starting x
 * and z and begins the first segment. Each ReStartMove stops the current CameraPathAnimator and
 * instantiates Road_Str under a new Point at the recorded z. It then plays a fresh animator on
 * this transform at speed 20, and when that animation finishes, FinshMove starts the next segment.
 */
using UnityEngine;

public class Demo : MonoBehaviour 
{

	private CameraPathAnimator m_CameraPathAnimator;    // 摄像机路径动画

	private float m_LastPoint;
	private float _mX;

    /// <summary>
    /// Static, so every Demo instance shares one Root, and only the first Start to run creates it.
    /// </summary>
    static GameObject  m_Root;
	void Start () 
	{
        if(m_Root == null)
        {
            m_Root = new GameObject("Root");
			m_Root.transform.position = Vector3.zero;
        }
        
		_mX = transform.position.x ;
		m_LastPoint = transform.position.z;
		ReStartMove();
	}
	

	// Update is called once per frame
	void Update () 
	{
	}
	
	private CameraPathAnimator GetNextAni()
	{
		GameObject go = new GameObject("Point");
        go.transform.parent = m_Root.transform;
		go.transform.position = new Vector3(_mX,0,m_LastPoint);

		Object temp = Resources.Load("RoadPoint/Road_Str");
		GameObject inst = Object.Instantiate(temp) as GameObject;
		inst.transform.parent = go.transform; 
		inst.transform.localPosition = Vector3.zero;
		inst.transform.eulerAngles = Vector3.zero;
		
		// Each segment is placed 300 units further along z; starting at z = 10, points go to 10,
		// 310, 610.
		m_LastPoint += 300;
		
		return inst.AddComponent<CameraPathAnimator>();
	}
	
	// 重新开始新的移动
	private void ReStartMove()
	{
		if (m_CameraPathAnimator != null)
		{
			m_CameraPathAnimator.Stop();

		}
		m_CameraPathAnimator = GetNextAni();
			m_CameraPathAnimator.animationObject = this.transform;
			m_CameraPathAnimator.orientationMode = CameraPathAnimator.orientationModes.followpath;
			m_CameraPathAnimator.pathSpeed = 20.0f;
			m_CameraPathAnimator.Seek(0);
			m_CameraPathAnimator.AnimationFinishedEvent += FinshMove;
			m_CameraPathAnimator.Play();			
	}
	
	// 结束当前移动
	private void FinshMove()
	{
		ReStartMove();
	}	

}
