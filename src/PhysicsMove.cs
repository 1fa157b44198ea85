/*
 * Moves an object forward every frame at a fixed local speed and turns it with the A and D keys.
 * It also reacts to collisions with objects named RoadSideL or RoadSideR. Hitting a side sets a
 * sideways speed and an extra turn, and loosens the rigidbody constraints so only Y position and
 * rotation stay frozen. Leaving any object whose name starts with RoadSide clears these effects
 * and freezes every position and rotation axis again.
 */
using UnityEngine;

/// <summary>
/// 物理碰撞方式移动，可以根据路边移动
/// </summary>
public class PhysicsMove : MonoBehaviour
{
    private float m_MoveSpeed = 32f;
    private float m_Engle = 0f; //人物左右速度
    private Vector3 m_MoveDirection; //角色移动方向向量
    private float m_Rotate = 0f; //旋转度数
    public float HitRoate = 20f;  //碰撞时候额外旋转的角度
    private Vector3 m_Normal = Vector3.zero; //碰撞外发发向量
    public float NormalBL= 2; //对外发向量引响程度
    private float m_HitRotate; //撞击引起的旋转度数
    private float m_HorSpeed; //水平方向速度
    private Transform m_MoveTransform;
    public float HorSpeed;
    private Rigidbody m_Rigidbody;

    void Start()
    {
        m_MoveTransform = transform;
        m_Rigidbody = GetComponent<Rigidbody>();
    }

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {


        // Key-down sets a turn of 40 degrees per second left or right. Releasing either key stops
        // turning, even while the other key is still held.
        if (Input.GetKeyDown(KeyCode.A))
        {
            m_Rotate = -40;
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            m_Rotate = 40;
        }
        else if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.D))
        {
            m_Rotate = 0;
        }
        //角色左右移动以及旋转  

        m_MoveDirection = new Vector3(m_HorSpeed, 0, m_MoveSpeed) * Time.deltaTime;
        // Translate works in local space, so m_HorSpeed pushes sideways relative to the facing and
        // m_MoveSpeed (32 per second) pushes forward.
        m_MoveTransform.Translate(m_MoveDirection);
        m_MoveTransform.Rotate(new Vector3(0, (m_Rotate + m_HitRotate) * Time.deltaTime, 0));
        // m_Normal, scaled by NormalBL, moves the object along the contact normal. It stays zero
        // unless a RoadSideR hit has set it.
        transform.transform.position += m_Normal * Time.deltaTime * NormalBL;
    }

    /// <summary>
    /// 碰撞进入
    /// </summary>
    void OnCollisionEnter(Collision pCollision)
    {
        string tName = pCollision.gameObject.name;
        if ("RoadSideL".Equals(tName))
        {
            m_HorSpeed = HorSpeed;
        
            m_HitRotate = HitRoate;
            SetRigidbodyConstraints();
        }
        else if ("RoadSideR".Equals(tName))
        {
            m_HorSpeed = -HorSpeed;
            m_HitRotate = -HitRoate;
            // Only the first contact point's normal is used.
            m_Normal = pCollision.contacts[0].normal;
            SetRigidbodyConstraints();
        }
    }

    /// <summary>
    /// 离开碰撞
    /// </summary>
    void OnCollisionExit(Collision pCollision)
    {
        string tName = pCollision.gameObject.name;
        if (tName.StartsWith("RoadSide"))
        {
            m_HorSpeed = 0;
            m_HitRotate = 0;
            m_Normal = Vector3.zero;
            // On leaving a side, all three position axes and all three rotation axes are frozen,
            // unlike SetRigidbodyConstraints, which leaves X and Z position free.
            m_Rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
        }
    }

    /// <summary>
    /// 设置刚体的锁定属性
    /// </summary>
    private void SetRigidbodyConstraints()
    {
        m_Rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
    }
}
