/*
 * Drives a vehicle through a CharacterController along the road. Update does nothing while paused.
 * Otherwise UpdateSpeed eases m_MoveForce toward a target built from base speed, buffs, side
 * contact and drift. Then either steering (UpdateRotation) or, in war mode, a sideways slide of
 * the car body (UpdateLRMove) runs. UpdateMove moves the controller, follows ground height found
 * by downward raycasts, and every fifth frame reports speed through the SpeedChangeHandle. Callers
 * pass speeds in km/h, which are stored divided by 3.6. Init or InitSpecial must run before Puase,
 * which uses the wheel component they add.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 角色移动
/// </summary>
public class RoleMove : MonoBehaviour
{
    private Vector3 m_MoveDirection = Vector3.zero;
    private CharacterController m_CharacterController;
    private float m_CurRotate = 0f; //角色旋转度数
    private float m_HitRotate = 0f; //撞击引起的旋转度数
    public float HitRoate = 10f;
    private float m_RotateSpeed = 40f; //旋转速度
    private Vector3 m_FrontDirection; //角色前进方向向量
    /// <summary>
    /// Its sign also decides, together with m_HitRotate, whether steering is allowed.
    /// </summary>
    private int m_RotateDirection = 1; //移动方向1为向前方向，-1为向后方向
    private float m_CurAccelerate; //当前加速度
    private float m_BaseAccelerated; //基础加速度
    private float m_BaseTargetSpeed; //基础速度
    private float m_CurTargetSpeed; //当前目标速度
    private float m_CurMoveSpeed; //当前移动速度
    /// <summary>
    /// The eased speed in internal units, moved toward m_ReadSpeed by UpdateSpeed. The speed
    /// actually applied is m_ChangeSpeed, which is derived from it.
    /// </summary>
    private float m_MoveForce; //当前移动速度
    private bool m_IsPuase = true;
    /// <summary>
    /// Drops to 0.6 while touching a road side and returns to 1 once every side contact has ended.
    /// </summary>
    private float m_TargetBL = 1; //目标速度影响比例

    private Transform m_CarBody; //CarBody对象
    private CarWheel m_CarWheel;

    private SpeedChangeHandle m_SpeedChangeHandle;
    public FinishOneLoadHandle finishOneLoadHandle;

    bool m_InTurnRoad; //在转弯赛道上
    BuffInfo m_BuffInfo;

    private RoadType m_RoadType;
    MoveSection m_MoveSection; //移动路径的数据
    private bool m_CanRotation = true; //判断是否可以旋转
    private MoveSection m_LastMoveSection;
    private Vector3 m_LastPosition; //切换之前的地点
    private Vector3 m_LastEuler; //切换之前的Euler
    /// <summary>
    /// Counts frames, not time. It reaches 5, triggers a speed report and resets.
    /// </summary>
    private int m_UpdateSpeedDist; //刷新进度条的间隔时间（为方便控制，使用帧的差值作为判断）
    private int m_ShowCurSpeed; //显示当前速度数据
    private int m_ShowTargetSpeed; //显示目标速度数据

    private float m_EulerY; 
    private Vector3 m_CurEuler; //当前对象旋转的度数
    private List<float> m_LimitEulerOne; //角度限制器一（全局一）
    private List<float> m_LimitEulerTwo; //角度限制器一（全局二）

    private bool m_InWar; //是否在战斗中
    private float m_CurHorSpeed; //当前横向速度
    private Vector3 m_HorChange; //横向改变坐标
    private float m_MaxHorSpeed; //指向横向速度

    /// <summary>
    /// Several side colliders can be touched at once, so side effects are cleared only when this
    /// count falls to 0 or below.
    /// </summary>
    private int m_EnterSideCount; //进入路面计数器（确保进入完整）
    private float m_ReadSpeed; //现可达到的速度
    private float m_DriftSpeedBL = 1; //漂移速度影响比例
    private bool m_InDrift = false; //是否在漂移中
    /// <summary>
    /// Records whether the controller's velocity points mostly along world Z or world X. It is
    /// updated only while running and not climbing.
    /// </summary>
    private bool mForwordSpeedIsZ = true;
    private float m_BackRotation = 0f; //方向键作用下的旋转
    private bool m_LimitSpeed; //是否在速度限制中
    private float m_LimitSpeedValue; //限制速度值
    /// <summary>
    /// The result of CarSpeedChange.ChangeSpeed on m_MoveForce. This is the speed UpdateMove uses
    /// to move the controller.
    /// </summary>
    private float m_ChangeSpeed; //变化后的速度
    public bool IsClimbing
    {
        get
        {

            return mIsClimbing;
        }
    }
    /// <summary>
    /// Set by UpdateMove each frame, depending on whether the ground ahead is higher than the
    /// ground below.
    /// </summary>
    private bool mIsClimbing = false; //在爬
    private float tClimbAngle = 0; //爬坡角
    /// <summary>
    /// 开始处理
    /// </summary>
    void Start()
    {
        m_FrontDirection = new Vector3(0, 0, 1);
        m_CharacterController = GetComponent<CharacterController>();
        if (m_CharacterController == null)
        {
            // A default controller is created only when none exists.
            m_CharacterController= gameObject.AddComponent<CharacterController>();
            m_CharacterController.center = new Vector3(0, 0.6f, 0);
            m_CharacterController.radius = 0.5f;
            m_CharacterController.height=0.5f;
        }

        // Step offset and slope limit are applied to both an added controller and an existing one.
        m_CharacterController.stepOffset=1.5f;
        m_CharacterController.slopeLimit = 35;
    }
    /// <summary>
    /// 更新处理
    /// </summary>
    void Update()
    {

        //若暂停游戏或在出轨状态中，则不处理
        if (m_IsPuase)
        {
            return;
        }

        //更新速度
        UpdateSpeed();
        // War mode replaces steering with a sideways body slide. Both paths then share the same
        // forward movement.
        if (m_InWar)
        {
            UpdateLRMove();
        }
        else
        {
            //更新旋转
            UpdateRotation();
        }
        //更新移动
        UpdateMove();
        //更新漂移步骤
        UpdateBackRotation();
    }

    /// <summary>
    /// 碰撞方式进入: 查看人物如何进入，以及进入后的状态处理
    /// </summary>
    public void CollisionEnter(Collision pCollision)
    {
        string tName = pCollision.gameObject.name;
        if ("RoadSideL".Equals(tName))
        {
            // Hitting the left side adds a positive hit rotation and sets CarInHorLen to -1. The
            // right side does the opposite. Both cut the target speed to 60%.
            m_EnterSideCount++;
            m_HitRotate = HitRoate;
            m_TargetBL = 0.6f;
            PlayerManager.GetPlayer().CarInHorLen = -1;
            PlayerManager.GetPlayer().carLigths.TurnOnBrakeLights();
            // Re-checks steering, because a hit rotation opposite to m_RotateDirection blocks
            // UpdateRotation.
            RefreshCanRotation();        
        }
        else if ("RoadSideR".Equals(tName))
        {
            m_EnterSideCount++;
            m_HitRotate = -HitRoate;
            PlayerManager.GetPlayer().CarInHorLen = 1;
            m_TargetBL = 0.6f;
            PlayerManager.GetPlayer().carLigths.TurnOnBrakeLights();
            RefreshCanRotation();   
        }
    }

    /// <summary>
    /// 碰撞方式离开
    /// </summary>
    public void CollisionExit(Collision pCollision)
    {
        string tName = pCollision.gameObject.name;
        if (tName.StartsWith("RoadSide"))
        {
            m_EnterSideCount--;
            // Using <= 0 rather than == 0 still clears the effects if the count has gone below
            // zero, for example after ChangeToMove reset it while a side was touched.
            if (m_EnterSideCount <= 0)
            {
                m_HitRotate = 0;
                m_TargetBL = 1;
                PlayerObject tPlayer = PlayerManager.GetPlayer();
                // The player lookup is null-checked only here, not in CollisionEnter.
                if (tPlayer != null)
                {
                    tPlayer.CarInHorLen = 0;
                    tPlayer.cPlayerSideWipe.SideWipeFx.SetFxObjActive(false);
                    tPlayer.playerAnimator.StopFrictionAnim();
                    tPlayer.carLigths.TurnOffBrakeLights();
                }
                RefreshCanRotation();               
            }
        }
    }

    /// <summary>
    /// 角色开始处理
    /// </summary>
    public void Init(float pTargetSpeed, float pAccelerated, float pTurnSpeed, SpeedChangeHandle pSpeedChangeHandle)
    {
        if (pTargetSpeed == 0)
        {
            // A target speed of zero is replaced by 1000 km/h.
            pTargetSpeed = 1000;
        }
        m_ShowTargetSpeed = (int)pTargetSpeed;
        // Dividing by 3.6 converts km/h to m/s, so 180 becomes 50. Acceleration is converted the
        // same way.
        m_BaseTargetSpeed = pTargetSpeed/3.6f;
        m_CurTargetSpeed = m_BaseTargetSpeed;
        m_BaseAccelerated = pAccelerated/3.6f;
        m_CurAccelerate = m_BaseAccelerated;
        m_SpeedChangeHandle = pSpeedChangeHandle;

        // The first child is taken as the car body, and a new CarWheel is added to it for
        // TurnFrontWheel and the pause calls.
        m_CarBody = transform.GetChild(0);
        m_CarWheel = m_CarBody.gameObject.AddComponent<CarWheel>();

        // Starts a fresh move section and empty angle limit lists, then ResetEuler(0) builds the
        // limits around a heading of 0.
        m_MoveSection = new MoveSection(0, null,true);
        m_LimitEulerOne = new List<float>();
        m_LimitEulerTwo = new List<float>();
        ResetEuler(0);
    }
    /// <summary>
    /// Same speed and wheel setup as Init, but m_MoveSection and the angle limit lists are left as
    /// they are.
    /// </summary>
    public void InitSpecial(float pTargetSpeed, float pAccelerated, float pTurnSpeed, SpeedChangeHandle pSpeedChangeHandle)
    {
        if (pTargetSpeed == 0)
        {
            pTargetSpeed = 1000;
        }
        m_ShowTargetSpeed = (int)pTargetSpeed;
        m_BaseTargetSpeed = pTargetSpeed / 3.6f;
        m_CurTargetSpeed = m_BaseTargetSpeed;
        m_BaseAccelerated = pAccelerated / 3.6f;
        m_CurAccelerate = m_BaseAccelerated;
        m_SpeedChangeHandle = pSpeedChangeHandle;

        m_CarBody = transform.GetChild(0);
        m_CarWheel = m_CarBody.gameObject.AddComponent<CarWheel>();
    }
    /// <summary>
    /// 通过3D射线取得地面高度
    /// </summary>
    private static float SampleHeight(Vector3 point,int tLayerMask)
    {
       
        // The ray starts 20 units above the point and reaches 100 units down. The layer index is
        // shifted into a one-bit mask.
        Vector3 start = point;
        start.y += 20;
        Ray ray = new Ray(start, Vector3.down);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 100, 1 << tLayerMask))
        {
            // Only hits tagged Player or RoadGround count. No hit, or a hit on anything else,
            // returns -1.
            if (hit.collider.gameObject.tag == "Player" || hit.collider.gameObject.tag == "RoadGround")
            {
                if (hit.collider.gameObject.tag == "Player")
                {
                    Debug.DrawLine(start, hit.point, Color.white);
                }
                else if (hit.collider.gameObject.tag == "RoadGround")
                {
                    Debug.DrawLine(start, hit.point, Color.blue);
                }

                return hit.point.y;
            }
        }
      

        return -1f;
    }
    /// <summary>
    /// 更新旋转控制
    /// </summary>
    private void UpdateRotation()
    {
        if (!m_CanRotation)
        {
            return;
        }
        // Turns by the combined rate from CurRotateSpeed in degrees per second. The yaw is then
        // passed through VOFrame.Limit with the lists built by ResetEuler, and the result is
        // written back.
        transform.Rotate(new Vector3(0, CurRotateSpeed()*Time.deltaTime, 0));
        m_CurEuler = transform.eulerAngles;
        m_EulerY = VOFrame.Limit(m_CurEuler.y, m_LimitEulerOne, m_LimitEulerTwo);
        m_CurEuler.y = m_EulerY;
        transform.eulerAngles = m_CurEuler;
    }

    /// <summary>
    /// 更新LR移动
    /// </summary>
    private void UpdateLRMove()
    {
        // m_MaxHorSpeed is set only by SetRotateDirection, as direction times 20. While it is zero
        // the body does not slide.
        if (m_MaxHorSpeed == 0)
        {
            return;
        }
        // Moves m_CurHorSpeed toward m_MaxHorSpeed by Config.HorCutSpeed per second. The value is
        // then clamped to plus or minus Config.MaxHorSpeed.
        if (m_CurHorSpeed > m_MaxHorSpeed)
        {
            m_CurHorSpeed -= Config.HorCutSpeed * Time.deltaTime;
        }
        else
        {
            m_CurHorSpeed += Config.HorCutSpeed * Time.deltaTime;
        }
        if (m_CurHorSpeed > Config.MaxHorSpeed)
        {
            m_CurHorSpeed = Config.MaxHorSpeed;
        }else if (m_CurHorSpeed < -Config.MaxHorSpeed)
        {
            m_CurHorSpeed = -Config.MaxHorSpeed;
        }
        m_HorChange = m_CarBody.localPosition;
        // The speed is added directly to the body's local x each frame, and the result is kept
        // within -7.5 to 7.5.
        m_HorChange.x += m_CurHorSpeed;
        m_HorChange.x = ToolMath.Limit(m_HorChange.x, -7.5f, 7.5f);
        m_CarBody.localPosition = m_HorChange;
        // The controller center follows the body's x, so the collision volume stays under the
        // shifted body.
        m_HorChange = m_CharacterController.center;
        m_HorChange.x = m_CarBody.localPosition.x;
        m_CharacterController.center = m_HorChange;


    }

    /// <summary>
    /// 更新位置
    /// </summary>
    private void UpdateMove()
    {
        // World-space direction of the local +Z axis. The move at the end of this method always
        // goes along it.
        m_MoveDirection = transform.TransformDirection(m_FrontDirection);
        float tSpeedX = m_CharacterController.velocity.x;
        float tSpeedZ = m_CharacterController.velocity.z;
        // For example, a velocity of (3, 0, 8) picks Z. Velocities below 1 on both axes keep the
        // previous choice.
        if (PlayerManager.GetPlayer().MoveType == PlayerMoveType.Run && !mIsClimbing)
        {
            if (Mathf.Abs(tSpeedX) >= 1 || Mathf.Abs(tSpeedZ) >= 1)
            {
                if (Mathf.Abs(tSpeedX) > Mathf.Abs(tSpeedZ))
                {
                    mForwordSpeedIsZ = false;
                }
                else
                {
                    mForwordSpeedIsZ = true;
                }
            }

        }
        Vector3 tTargetPoint = Vector3.zero;
     
       

        // When the controller moves at least 1 sideways, or at least 1 forward while climbing, the
        // probe point is one frame ahead along the chosen world axis. Otherwise it is one frame
        // ahead along the facing, using m_ChangeSpeed.
        if (Mathf.Abs(tSpeedX) >= 1 || (Mathf.Abs(tSpeedZ) >= 1 && mIsClimbing))
        {

            if (mForwordSpeedIsZ)
            {
                tTargetPoint = transform.position + Vector3.forward * tSpeedZ * Time.deltaTime;
            }

            else
            {
                tTargetPoint = transform.position + Vector3.right * tSpeedX * Time.deltaTime;
            }



        }
        else
        {
            tTargetPoint = transform.position + transform.rotation * Vector3.forward * m_ChangeSpeed * Time.deltaTime;
        }




        // Ground heights are sampled at the probe point and at the current position. Either sample
        // is -1 if no road or player collider is hit.
        tTargetPoint.y = SampleHeight(tTargetPoint, LayerMask.NameToLayer("RoadGround"));
        var tCurPoint = transform.position;
        var tLastPoint = transform.position;
        tCurPoint.y = SampleHeight(transform.position, LayerMask.NameToLayer("RoadGround"));
        Debug.DrawLine(tCurPoint, tTargetPoint, Color.red);
        float tMoveSpeed = m_ChangeSpeed;
        float tRoadAngleX = m_MoveSection.RoadAngles.x;
        // A rise of more than 0.001 counts as climbing. The pitch is set to the road's X angle,
        // and speed is scaled by its cosine, so 30 degrees gives a factor of about 0.866.
        // Otherwise the pitch goes back to 0.
        if ((tTargetPoint.y - tCurPoint.y) > 0.001f)
        {

            mIsClimbing = true;
            tClimbAngle = tRoadAngleX;
            Debug.Log("tClimbAngle:" + tClimbAngle);
            transform.localRotation = Quaternion.Euler(new Vector3(Mathf.Abs(tClimbAngle), transform.eulerAngles.y, 0));
            tMoveSpeed = tMoveSpeed * Mathf.Cos(tClimbAngle * Mathf.Deg2Rad);
        }
        else
        {
            mIsClimbing = false;
            tClimbAngle = 0;

            transform.localRotation = Quaternion.Euler(new Vector3(-tClimbAngle, transform.eulerAngles.y, 0));
        }

        Vector3 tMoveVer = m_MoveDirection * tMoveSpeed * Time.deltaTime;
        m_CharacterController.Move(tMoveVer);

        // Measured speed is taken from the controller after Move, so it includes collisions and
        // steps.
        m_CurMoveSpeed = Vector3.Magnitude(m_CharacterController.velocity);

        // Runs when the object is off y = 0 or in war mode. In war, world x is forced to 0. Y is
        // set to the probe height while climbing; otherwise it is set back to the height before
        // the move, which discards vertical motion from Move.
        if (transform.position.y != 0 || m_InWar)
        {
            var target = transform.position;
            if (m_InWar)
            {
                target.x = 0;
            }
            if (mIsClimbing)
            {
                target.y = tTargetPoint.y;

            }
            else
            {
                target.y = tLastPoint.y;
            }
            transform.position = target;
        }

        m_UpdateSpeedDist++;
        if (m_UpdateSpeedDist >= 5)
        {
            m_UpdateSpeedDist = 0;
            PlayerManager.playerSpeed = m_CurMoveSpeed;
            // Below a third of m_ChangeSpeed the measured speed is shown; otherwise the eased
            // m_MoveForce is shown. Both are converted to km/h and rounded by adding 0.5, so 25
            // m/s shows as 90. The result is capped at m_ShowTargetSpeed.
            if (m_CurMoveSpeed < m_ChangeSpeed / 3)
            {
                m_ShowCurSpeed = (int)(m_CurMoveSpeed * 3.6f + 0.5f);
            }
            else
            {
                m_ShowCurSpeed = (int)(m_MoveForce * 3.6f+0.5f);
            }
            if (m_ShowCurSpeed > m_ShowTargetSpeed)
            {
                m_ShowCurSpeed = m_ShowTargetSpeed;
            }
            // The second argument is the ratio of measured speed to the current target speed, both
            // in m/s.
            m_SpeedChangeHandle(m_ShowCurSpeed, m_CurMoveSpeed / m_CurTargetSpeed);
        }

    }

    /// <summary>
    /// 更新速度
    /// </summary>
    void UpdateSpeed()
    {
        // The goal combines the current target with the side and drift factors. For example, 50 ×
        // 0.6 × 1 gives 30. The goal is then capped by any active LimitSpeed value.
        m_ReadSpeed = m_CurTargetSpeed * m_TargetBL * m_DriftSpeedBL;
        if (m_LimitSpeed && m_ReadSpeed > m_LimitSpeedValue)
        {
            m_ReadSpeed = m_LimitSpeedValue;
        }
        // When the goal is already reached, the return also skips recomputing m_ChangeSpeed, which
        // keeps its last value.
        if (m_MoveForce == m_ReadSpeed)
        {
            return;
        }
        if (m_MoveForce < m_ReadSpeed)
        {
            // Steps by m_CurAccelerate per second in either direction and stops exactly at the
            // goal instead of overshooting.
            m_MoveForce = m_MoveForce + m_CurAccelerate * Time.deltaTime;
            if (m_MoveForce > m_ReadSpeed)
            {
                m_MoveForce = m_ReadSpeed;
            }
        }
        else
        {
            m_MoveForce = m_MoveForce - m_CurAccelerate * Time.deltaTime;
            if (m_MoveForce < m_ReadSpeed)
            {
                m_MoveForce = m_ReadSpeed;
            }
        }
        m_ChangeSpeed =CarSpeedChange.ChangeSpeed(m_MoveForce);
    }

    /// <summary>
    /// 设置移动的方向
    /// </summary>
    public void SetRotateDirection(int pDirection)
    {

        m_RotateDirection = pDirection;
        // For example, a direction of -1 with the default rate gives -40 degrees per second and a
        // slide target of -20. A direction of 0 stops both.
        m_CurRotate = pDirection * m_RotateSpeed;
        m_CurHorSpeed = 0;
        // Resets the slide speed so a new slide starts from rest.
        m_MaxHorSpeed = pDirection * 20;
        RefreshCanRotation();
    }

    /// <summary>
    /// 取得前方向
    /// </summary>
    public int GetRotateDirection()
    {
        return m_RotateDirection;
    }

    /// <summary>
    /// 设置旋转速度
    /// </summary>
    public void SetRotateSpeed(float pRotateSpeed)
    {
        m_RotateSpeed = pRotateSpeed;
        // The rate is applied only while steering is active, so a stopped turn stays at 0.
        if (m_CurRotate != 0)
        {
            m_CurRotate = m_RotateDirection * m_RotateSpeed;
        }
    }

    private void RefreshCanRotation()
    {
        // Steering is allowed when the hit rotation is zero or has the same sign as the direction.
        // With direction 1, a left hit (+10) allows it and a right hit (-10) blocks it.
        m_CanRotation = m_RotateDirection * m_HitRotate >= 0;
    }
    /// <summary>
    /// 取得当前旋转的角度
    /// </summary>
    private float CurRotateSpeed()
    {
        // Without a hit rotation, the rate is the steering rate, or the drift turn when not
        // steering.
        if (m_HitRotate == 0)
        {
            if (m_CurRotate != 0)
            {
                return m_CurRotate;
            }
            else
            {
                return m_BackRotation;
            }
        }
        else
        {
            // When the hit and steering rates share a sign they add, so 40 + 10 gives 50. With
            // opposite signs the drift turn is used. With no steering, the hit rotation alone is
            // used.
            if (m_HitRotate > 0 && m_CurRotate > 0)
            {
                return m_CurRotate + m_HitRotate;
            }
            else if (m_HitRotate < 0 && m_CurRotate < 0)
            {
                return m_CurRotate + m_HitRotate;
            }
            else
            {
                if (m_CurRotate == 0)
                {
                    return m_HitRotate;
                }
                else
                {
                    return m_BackRotation;
                }
            }
        }
    }

    /// <summary>
    /// 移动到相对点
    /// </summary>
    /// <param name="pRoadLen">路面相对长度</param>
    /// <param name="pVerDis">垂直距离</param>
    public void SetToLen(float pRoadLen,float pVerDis=0)
    {
       
        // pVerDis becomes world x, pRoadLen becomes world z, and y is 0.
        Vector3 tGetPoint = new Vector3(pVerDis, 0, pRoadLen);
        SetPosition(tGetPoint);
    }

    /// <summary>
    /// 设置坐标
    /// </summary>
    public void SetPosition(Vector3 pPosition)
    {
       transform.position = pPosition;
    }
    /// <summary>
    /// 设置当前移动速度
    /// </summary>
    public void SetCurMoveSpeed(float pSpeed)
    {
        m_MoveForce = pSpeed;
    }

    /// <summary>
    /// 取得当前移动速度
    /// </summary>
    public float GetCurMoveSpeed()
    {
        return m_CurMoveSpeed;
    }

    /// <summary>
    /// 是否在转弯赛身上
    /// </summary>
    public bool InTurnRoad
    {
        get
        {
            return m_InTurnRoad;
        }
        set
        {
            // Re-applies the stored buff on every change, first creating an empty BuffInfo if none
            // was set.
            m_InTurnRoad = value;
            if (m_BuffInfo == null)
            {
                m_BuffInfo = new BuffInfo();
            }
            ChangeMoveBuff(m_BuffInfo);
        }
    }

    /// <summary>
    /// 改变目标速度
    /// </summary>
    public void ChangeMoveBuff(BuffInfo pBuffInfo)
    {
        m_BuffInfo = pBuffInfo;
        // Target = base + base × PerMaxSpeed + MaxSpeed / 3.6. For example, base 50, 0.2 and 36
        // km/h give 50 + 10 + 10 = 70 m/s, shown as 252 km/h. Acceleration is built the same way.
        float tMaxSpeedBuff = m_BaseTargetSpeed * pBuffInfo.PerMaxSpeed;
        m_CurTargetSpeed = m_BaseTargetSpeed + tMaxSpeedBuff + pBuffInfo.MaxSpeed / 3.6f;
        m_ShowTargetSpeed = (int)(m_CurTargetSpeed * 3.6f);
        float tAccelerateBuff = m_BaseAccelerated * pBuffInfo.PerAccelerate;
        m_CurAccelerate = m_BaseAccelerated + tAccelerateBuff + pBuffInfo.Accelerate / 3.6f;
        // The move-speed part is a one-time boost to m_MoveForce. Its fields are then zeroed on
        // the stored object, which is the caller's instance, so a later re-apply, such as through
        // InTurnRoad, does not boost again.
        float tMoveSpeedBuff = m_MoveForce * pBuffInfo.PerMoveSpeed;
        m_MoveForce += tMoveSpeedBuff + pBuffInfo.MoveSpeed / 3.6f;
        m_BuffInfo.PerMoveSpeed = 0;
        m_BuffInfo.MoveSpeed = 0;
    }


    /// <summary>
    /// 转动前轮处理
    /// </summary>
    public void TurnFrontWheel(RoadType pRoadType)
    {
        m_RoadType = pRoadType;
        float tTurnBL = 0;

        // Road types other than LeftCurve and RightCurve leave the wheels straight at 0.
        if (m_RoadType == RoadType.LeftCurve)
        {
            tTurnBL = -1;
        }
        else if (m_RoadType == RoadType.RightCurve)
        {
            
            tTurnBL = 1;
        }
        m_CarWheel.TurnFrontWheel(tTurnBL);
    }

    /// <summary>
    /// 减少当前速度
    /// </summary>
    public void ReduceCurSpeed(float pPercent)
    {
        // Scales the eased speed directly, so 0.8 keeps 80%. UpdateSpeed then accelerates it back
        // toward the goal.
        m_MoveForce = m_MoveForce * pPercent;
    }

    /// <summary>
    /// 取得目标速度
    /// </summary>
    public float CurTargetSpeed
    {
        get
        {
            // Converted back to km/h. CurAccelerate below stays in internal units without this
            // factor.
            return m_CurTargetSpeed*3.6f;
        }
    }
    /// <summary>
    /// 取得目标速度
    /// </summary>
    public float CurAccelerate
    {
        get
        {
            return m_CurAccelerate;
        }
    }

    /// <summary>
    /// 停止移动
    /// </summary>
    public void StopMove()
    {
        m_IsPuase = true;
        m_CarWheel.InTurn = false;
    }

    /// <summary>
    /// 暂停与继续移动
    /// </summary>
    public void Puase(bool pIsPuase)
    {
        m_IsPuase = pIsPuase;
        // Wheel turning follows the pause state, and unpausing lets Update run again.
        m_CarWheel.InTurn = !pIsPuase;
    }

    /// <summary>
    /// 获取moveSection
    /// </summary>
    /// <value>移动路径的对象</value>
    public MoveSection moveSection
    {
        get
        {
            return m_MoveSection;
        }
        set
        {
            m_MoveSection = value;
        }
    }

    /// <summary>
    /// 回到最开始的赛道
    /// </summary>
    public void ResetMove()
    {
        // Moves to the reset point that SectionMgr gives for the current position, then has the
        // move section rebuild its path.
        Vector3 tPosition = SectionMgr.GetResetPoint(transform.position);
        transform.position = tPosition;
        m_MoveSection.ReGetPlugPath();
    }

    /// <summary>
    /// 切换到移动贴图状态
    /// </summary>
    public void ChangeToMove()
    {
        // Saves position, rotation and section so BackToMove can restore them, then starts over at
        // the origin with a fresh section.
        m_EnterSideCount = 0;
        m_LastEuler = transform.eulerAngles;
        m_LastPosition = transform.position;

        m_LastMoveSection = m_MoveSection;
        transform.position = Vector3.zero;
        transform.eulerAngles = Vector3.zero;
        m_MoveSection = new MoveSection(0, null, true);
        LoadNextSection();
        ResetEuler(0);
    }

    /// <summary>
    /// 切换到贴图移动
    /// </summary>
    public void BackToMove()
    {
        m_EnterSideCount = 0;
        transform.position = m_LastPosition;
        transform.eulerAngles = m_LastEuler;
        // Angle limits are rebuilt around the restored yaw. The car body offset and controller
        // center x are zeroed to undo any war-mode slide.
        ResetEuler(m_LastEuler.y);
        m_MoveSection = m_LastMoveSection;
        m_LastMoveSection = null;
        m_CarBody.localPosition = Vector3.zero;
        m_CarBody.localEulerAngles = Vector3.zero;
        m_CurRotate = 0;
        m_HorChange = m_CharacterController.center;
        m_HorChange.x = 0;
        m_CharacterController.center = m_HorChange;

    }
    /// <summary>
    /// 载入下一个段落
    /// </summary>
    /// <param name="pDeletOld">是否要删除旧的</param>
    public void LoadNextSection(bool pDeletOld = false)
    {

        GameObject tDelObject = null;
        if (pDeletOld)
        {
            // The old section's parent object is captured before GetPaths and destroyed only after
            // the new paths are loaded.
            tDelObject = m_MoveSection.LinkTm.parent.gameObject;
        }
        
        m_MoveSection.GetPaths();
        if (tDelObject != null)
        {
            GameObject.DestroyObject(tDelObject);
        }

    }

    /// <summary>
    /// 释放
    /// </summary>
    public void Release()
    {
    }
    /// <summary>
    /// 重设角度
    /// </summary>
    public void ResetEuler(float pMiddleValue)
    {
        // Called with 0 from Init and ChangeToMove and with the restored yaw from BackToMove, so
        // the lists UpdateRotation uses are rebuilt around that heading.
        VOFrame.MarkLimit(pMiddleValue, 80, ref m_LimitEulerOne, ref m_LimitEulerTwo);
    }

    /// <summary>
    /// 尝试切换是否进入战斗
    /// </summary>
    public void TryInWar(bool pInWar)
    {
        m_InWar = pInWar;
    }

    /// <summary>
    /// 设置漂移
    /// </summary>
    public void SetDrift(bool pDrift)
    {
        m_InDrift = pDrift;
        // While drifting, the speed goal is multiplied by Config.DriftRS. Turning drift off
        // restores the factor 1.
        m_DriftSpeedBL = pDrift ? Config.DriftRS : 1;
    }

    /// <summary>
    /// 更新漂移的走向 
    /// </summary>
    void UpdateBackRotation()
    {
        if (m_BackRotation == 0)
        {
            return;
        }

        // Decays toward 0 at Config.BackRotation[1] degrees per second without crossing it. For
        // example, 30 at a rate of 60 reaches 0 in half a second.
        if (m_BackRotation > 0)
        {
            m_BackRotation -= Config.BackRotation[1] * Time.deltaTime;
            if (m_BackRotation < 0)
            {
                m_BackRotation = 0;
            }
        }
        else
        {
            m_BackRotation = m_BackRotation + (Config.BackRotation[1] * Time.deltaTime);
            if (m_BackRotation > 0)
            {
                m_BackRotation = 0;
            }
        }
    }

    /// <summary>
    /// 设置走向
    /// </summary>
    public void SetBackRotation(MoveType pMoveType)
    {
        // The start value is Config.BackRotation[0], negated for a right move.
        m_BackRotation = Config.BackRotation[0];
        if (pMoveType == MoveType.Right)
        {
            m_BackRotation = m_BackRotation * -1;
        }
    }


    /// <summary>
    /// 限制速度
    /// </summary>
    public void LimitSpeed(float pSpeed)
    {
        // The limit comes in km/h and is converted, so 72 becomes 20. The eased speed jumps
        // straight to the lower of the target and the limit, and UpdateSpeed keeps the goal capped
        // until UnLimitSpeed.
        float pSpeedVer = pSpeed / 3.6f;
        if (m_CurTargetSpeed < pSpeedVer)
        {
            m_MoveForce = m_CurTargetSpeed;
        }
        else
        {
            m_MoveForce = pSpeedVer;
        }
        m_LimitSpeedValue = pSpeedVer;
        m_ChangeSpeed = CarSpeedChange.ChangeSpeed(m_MoveForce);
        m_LimitSpeed = true;
    }

    /// <summary>
    /// 取消限制速度
    /// </summary>
    public void UnLimitSpeed()
    {
        // Only clears the flag. UpdateSpeed then accelerates back toward the uncapped goal.
        m_LimitSpeed = false;
    }
}
