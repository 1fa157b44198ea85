/*
 * Drives a character forward along its facing direction at a fixed speed every frame, following
 * the height of ground on the RoadGround layer. Start makes sure a CharacterController exists.
 * Update samples the ground height below the current position and below a look-ahead point with
 * SampleHeight. On rising ground it pitches the object up and slows it down, then moves it through
 * the controller and rewrites its height from the value held before the move.
 */
using UnityEngine;

public class CharacterControllerTest : MonoBehaviour {
    Vector3 m_FrontDirection;
    Vector3 m_MoveDirection;
    CharacterController m_CharacterController;
    CollisionFlags collisionFlags;
    float m_HeadPos;
    public BoxCollider boxCol;
    /// <summary>
    /// Forward speed in units per second; it also sets how far ahead Update samples the ground,
    /// which is this speed times the frame time.
    /// </summary>
    float m_ChangeSpeed = 120f;
    // Use this for initialization
    bool isClimb;
    void Start () {

        m_FrontDirection = new Vector3 (0, 0, 1);
        m_CharacterController = GetComponent<CharacterController> ();
        // The collider sizes apply only to a newly added controller; the step offset and slope
        // limit are set in either case.
        if (m_CharacterController == null) {
            m_CharacterController = gameObject.AddComponent<CharacterController> ();
            m_CharacterController.center = new Vector3 (0, 0.5f, 0);
            m_CharacterController.radius = 0.5f;
            m_CharacterController.height = 0.5f;

        }
        m_CharacterController.stepOffset = 1.5f;
        m_CharacterController.slopeLimit = 35f;

    }

    // Update is called once per frame
    float mClimb_y;
    void Update () {

        m_MoveDirection = transform.TransformDirection (m_FrontDirection);

        Vector3 tTargetPos = transform.position + transform.rotation * Vector3.forward * m_ChangeSpeed * Time.deltaTime;

        tTargetPos.y = SampleHeight (tTargetPos, LayerMask.NameToLayer ("RoadGround"));
        Vector3 tOriPos = transform.position;
        Vector3 tNewPos = transform.position;
        tOriPos.y = SampleHeight (transform.position, LayerMask.NameToLayer ("RoadGround"));

        Debug.DrawLine (tOriPos, tTargetPos, Color.red);

        float tNextMoveSpeed = m_ChangeSpeed;

        float tHeight = tTargetPos.y - tOriPos.y;
        float tDistance = new Vector3 (tTargetPos.x - tOriPos.x, 0, tTargetPos.z - tOriPos.z).magnitude;

        float tClimbAngle = 0;
        // The object counts as climbing only when the ground ahead is more than 0.001 higher. For
        // example, a rise of 1 over a horizontal distance of 1 gives atan(1) = 45°, a pitch of
        // -45° and a speed of 120 × cos 45° ≈ 84.9.
        if (tHeight > 0.001f) {
            tClimbAngle = Mathf.Atan (tHeight / tDistance) * Mathf.Rad2Deg;
            Debug.Log ("tClimbAngle:" + tClimbAngle);
            isClimb = true;
            transform.localRotation = Quaternion.Euler (new Vector3 (-tClimbAngle, transform.eulerAngles.y, transform.eulerAngles.z));

            tNextMoveSpeed = tNextMoveSpeed * Mathf.Cos (tClimbAngle * Mathf.Deg2Rad);
        } else {
            isClimb = false;
            // With tClimbAngle still at 0, this levels the pitch while keeping yaw and roll.
            transform.localRotation = Quaternion.Euler (new Vector3 (-tClimbAngle, transform.eulerAngles.y, transform.eulerAngles.z));
        }

        m_MoveDirection = m_MoveDirection * tNextMoveSpeed;

        m_MoveDirection = m_MoveDirection * Time.deltaTime;;

        collisionFlags = m_CharacterController.Move (m_MoveDirection);
        float tRealSpeed = Vector3.Magnitude (m_CharacterController.velocity);
        float tTargetSpeed = Vector3.Magnitude (m_MoveDirection);

        // tNewPos was captured before Move. On a climb, the height rises by tan(angle) times the
        // horizontal distance moved this frame, so 45° and 1.7 units moved give +1.7. Otherwise
        // the height from before the move is restored.
        if (transform.position.y != 0) //因为y不知道为啥是0的情况，所以重复校正
        {
            Vector3 tPos = transform.position;
            if (isClimb)
            {
                float tForwardDistance = new Vector3(m_CharacterController.velocity.x, 0, m_CharacterController.velocity.z).magnitude * Time.deltaTime;

                float tHeightIncrease = Mathf.Tan(tClimbAngle * Mathf.Deg2Rad) * tForwardDistance;

                tPos.y = tNewPos.y + tHeightIncrease;
            }
            else
            {
                tPos.y = tNewPos.y;
            }
            transform.position = tPos;
        }
    }

    public static float SampleHeight(Vector3 point, int tLayerMask)
    {
        // Casts down from 20 units above the point for up to 100 units, covering 20 above to 80
        // below. tLayerMask is a layer index that becomes a mask through 1 << layer. The hit
        // height is returned only for colliders tagged Player or RoadGround; otherwise the result
        // is -1.
        Vector3 ray_begin = point;
        ray_begin.y += 20;
        Ray ray = new Ray(ray_begin, -Vector3.up);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, 100.0f, 1 << tLayerMask))
        {
            Debug.Log("hit.collider.gameObject.layer: " + hit.collider.gameObject.layer 
                + " hit.collider.gameObject.tag : " + hit.collider.gameObject.tag);

            if (hit.collider.gameObject.tag == "Player" || hit.collider.gameObject.tag == "RoadGround")
            {
                if (hit.collider.gameObject.tag == "Player")
                {
                    Debug.DrawLine(ray_begin, hit.point, Color.white);
                }
                else if (hit.collider.gameObject.tag == "RoadGround")
                {
                    Debug.DrawLine(ray_begin, hit.point, Color.blue);
                }
                return hit.point.y;
            }
        }
        return -1;
    }
}
