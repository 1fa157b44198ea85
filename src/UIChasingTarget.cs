/*
 * A screen marker that follows a target: each LateUpdate projects a point half a unit above the
 * target through the main camera into UI space and keeps the marker within the screen edges. When
 * the target is behind the camera, the marker drops to the bottom edge. It scales with how near
 * the target is compared with when tracking began, and SetChasingTarget must run before any of
 * this happens.
 */
using UnityEngine;

public class UIChasingTarget : MonoBehaviour, UIQuestTime
{
    Transform m_Trans;
    /// <summary>
    /// Camera distance at the moment the target was set; scale is this divided by the current
    /// distance, so halving the distance doubles the size.
    /// </summary>
    float Fomat;
    Transform m_Target;
    float mHeight = 0.5f;

    public UISprite m_SPContainer;
    public UILabel m_LBDistance;
    Vector3 m_TargetWordPostion;
    void Awake()
    {
        // Adds the head component so the marker's head sprite is filled in on enable.
        gameObject.AddComponent<UIChasingHead>();
    }

    void Start()
    { 
    }

    void LateUpdate()
    {
        // Nothing runs until SetChasingTarget, which also assigns m_Trans.
        if (m_Target == null)
            return;

        m_TargetWordPostion = new Vector3(m_Target.position.x, m_Target.position.y+mHeight, m_Target.position.z);
        float scale = Fomat / Vector3.Distance(m_TargetWordPostion, Camera.main.transform.position);
     
         Vector3 p1 = Camera.main.transform.position; Vector3 p2 = m_TargetWordPostion;
        // calc distance
        float distance = Vector3.Distance(p1, p2);
        // check when behind camera
        if (Vector3.Dot((p2 - p1).normalized, Camera.main.transform.forward) < 0) distance = -distance;
        // The signed distance is negative when the target lies behind the camera plane.
        bool isBack = distance < 0 ? true : false;
        m_Trans.position = WorldToUI(m_TargetWordPostion);
        m_Trans.localPosition = UpdateLocalPos(m_Trans.localPosition, isBack);

        // Scale is applied only between 0.4 and 1.1; outside that range the last scale stays, e.g.
        // Fomat 20 at distance 10 gives 2 and is ignored.
        if (scale > 0.4f && scale < 1.1f)
            m_Trans.localScale = Vector3.one * scale;
    }
    public void SetChasingTarget(Transform _target)
    {
        m_Target = _target;
        m_TargetWordPostion = new Vector3(m_Target.position.x, m_Target.position.y + mHeight, m_Target.position.z);
        Fomat = Vector3.Distance(m_TargetWordPostion, Camera.main.transform.position);

        m_Trans = transform;
        m_LBDistance.text = "0米";
        // The distance label refreshes every 0.2 seconds rather than every frame, on one timer
        // however often the target is set.
        TimeManager.RemoveTimeBack(TwoCarDistance);
        TimeManager.AddTimeBack(new TimeBackHandle(TwoCarDistance), 0, 0.2f, -1);
    }

    void OnDestroy()
    {
        // Removes the repeating callback so the timer does not keep calling this object after it
        // is destroyed.
        TimeManager.RemoveTimeBack(TwoCarDistance);
    }

    public void SetVisible(bool val)
    {
        gameObject.SetActive(val);
    }
    /// <summary>
    /// Converts through screen space: main camera world-to-screen, then the NGUI camera back to
    /// world, with z flattened to 0.
    /// </summary>
    public static Vector3 WorldToUI(Vector3 point)
    {
        Vector3 screen_point = Camera.main.WorldToScreenPoint(point);
        Vector3 world_point = UICamera.currentCamera.ScreenToWorldPoint(screen_point);
        world_point.z = 0.0f;
        return world_point;
    }

    void TwoCarDistance(params object[] pArgs)
    {
        int distance = (int)NPCManager.GetDistance();
        m_LBDistance.text = string.Format("{0}米", distance);
    }

    public Vector3 UpdateLocalPos(Vector3 pos, bool isBack = false)
    {
        // Keeps the container fully on screen horizontally, e.g. width 1280 and container width
        // 100 clamp x to -590..590.
        pos.x = Mathf.Clamp(pos.x, -UIGlobal.Width / 2 + m_SPContainer.width / 2, UIGlobal.Width / 2 - m_SPContainer.width / 2);
        if (!isBack)
            pos.y = Mathf.Clamp(pos.y, -UIGlobal.height / 2 + m_SPContainer.height / 2, UIGlobal.height / 2 - m_SPContainer.height / 2);

        else
        {
            // Behind the camera, x is negated and y is pinned to the bottom edge.
            pos.x = pos.x * -1;
            pos.y = -UIGlobal.height / 2 + m_SPContainer.height / 2;
        }

        return pos;
    }
}
