/*
 * Drives the main camera as a chase camera behind a target transform. The static Init must run
 * first: it finds or adds the component on Camera.main and builds the preset list, and every other
 * static method dereferences that shared Instance. ChangeCamer copies a preset's distance,
 * heights, clip plane and field of view, and picks the target. FixedUpdate samples the target's
 * yaw, and LateUpdate damps the camera toward a point behind the target and aims it at a raised
 * centre. StartMove and StopMove run coroutines that stretch or restore an extra follow distance,
 * while the static lock flag and status field suspend or tilt the view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CamerFollow : MonoBehaviour
{
    public const int NormalCameraStatus = 0;        //正常视角
    public const int UpCameraStatus = 1;            //飞起的视角
    public const int DownCameraStatus = 2;          //下降的视角

    /// <summary>
    /// Largest drop of the look-at point, in world units, reached in the down view. With
    /// DurationChangeHeight at 0.8 s it moves at 0.7 / 0.8 = 0.875 units per second.
    /// </summary>
    public const float maxChangeHeight = 0.7f;      //相机最高的偏移量切换高度

    public const float DurationChangeHeight = 0.8f;   //切换时长

    private static CamerFollow Instance;

    public Transform car;

    //相机距离
    public float distance = 3.2f;

    //相机高度
    public float height = 1.4f;

    //偏移
    public float centerHeight;

    //转身速度
    public float rotationDamping = 10;

    public float heightDamping = 10;

    public float DefaultFOV = 60f;

    public bool rotate = true;

    //旋转量
    private Vector3 rotationVector;
    private Vector3 centerPosition;
    private Vector3 m_Position;

    /// <summary>
    /// Height damping used by the current LateUpdate: ClimbHeightDamping while the player is
    /// climbing, otherwise heightDamping.
    /// </summary>
    public float mCurHeightDamping;

    private float m_MinSpeed = 0.03f;

    /// <summary>
    /// Copy of the preset distance returned by GetCurCameraDis. It does not include the coroutine
    /// offset m_CarMoveDis.
    /// </summary>
    private float distanceBackUp = 3.2f;

    private float m_MoveSpeed;

    /// <summary>
    /// Extra distance added behind the target by GetDistance. DoMoveFront raises it toward
    /// Config.CameraML and DoMoveBack lowers it to 0.
    /// </summary>
    private float m_CarMoveDis;

    private bool m_InMoveFront;

    private bool m_InMoveBack;

    //飞起时的速度附加阻尼
    public float ClimbHeightDamping = 1000;

    //当前切换中的正常状态，切换起飞视角，或者是降落视角，以及后续切换回来的过程中播放的速度参量
    private int m_CamerDataIndex;
    /// <summary>
    /// Number of StartMove calls not yet matched by StopMove. The camera starts returning only when
    /// this falls to zero or below.
    /// </summary>
    private int m_StateCount;

    private float isFix;
    List<Dictionary<string, float>> m_CamerData;
    private PlayerKinematics m_PlayerKin;

    /// <summary>
    /// When false, LateUpdate leaves the camera where it is so something else can move it.
    /// </summary>
    private static bool islock = true;



    //这是当前镜头的状态,三种之一
    public static int StatusCameraUpOrDown = NormalCameraStatus;


    //偏航后的相机偏转
    private float curChangeHeight = 0;

    //相机偏转时长累计
    private float curTimeChangeHeight = 0;

    public static bool isInTunnel;

    public static bool isInBridge;

    /// <summary>
    /// Returns early once Instance is set, so the preset list is built only once. Camera.main must
    /// exist when this runs.
    /// </summary>
    public static void Init()
    {
        if (Instance != null)
        {
            return;
        }
        Instance = Camera.main.gameObject.GetComponent<CamerFollow>();
        if (Instance == null)
        {
            Instance = Camera.main.gameObject.AddComponent<CamerFollow>();
        }
        Instance.m_CamerData = new List<Dictionary<string, float>>();
        Instance.m_CamerData.Add(CamerDispose.CameraOneData);
        Instance.m_CamerData.Add(CamerDispose.CameraTwoData);
        Instance.m_CamerData.Add(CamerDispose.CameraOneData_War);
    }

    /// <summary>
    /// Zeroes the extra follow distance and both move flags, then reapplies preset 0 (or the war
    /// preset) and picks a new follow target.
    /// </summary>
    public static void ResetCamera()
    {
        Instance.m_CarMoveDis = 0;
        Instance.m_InMoveBack = false;
        Instance.m_InMoveFront = false;
        ChangeCamer(0);
    }

    public float GetCurCameraDis()
    {
        return distanceBackUp;
    }

    /// <summary>
    /// Detaches the camera from any parent first, because LateUpdate writes its world position.
    /// With pChangeFollow false only the framing values change and the current target is kept;
    /// SceneCamera relies on this to keep following its own transform.
    /// </summary>
    public static void ChangeCamer(int pIndex, bool pChangeFollow = true)
    {
        Camera.main.transform.parent = null;

        if (Instance.m_CamerData.Count < pIndex)
        {
            return;
        }

        // While the current GK object reports InWar, preset 0 becomes the war preset 2. The
        // resolved index is the one stored, so SetEnable later reapplies 2.
        if (pIndex == 0 && GKManager.CurGKObject() != null && GKManager.CurGKObject().InWar())
        {
            pIndex = 2;
        }

        //记录切换到那个相机数据
        Instance.m_CamerDataIndex = pIndex;

        //取新的相机数据
        Dictionary<string, float> pCamerData = Instance.m_CamerData[pIndex];

        //读取数据
        Instance.distance = pCamerData["Distance"];
        Instance.distanceBackUp = Instance.distance;
        Instance.height = pCamerData["Height"];
        Instance.centerHeight = pCamerData["CenterHeight"];
        if (pChangeFollow)
        {
            Instance.isFix = pCamerData["IsFix"];
            Transform pTransform = null;

            // IsFix 1 follows the car body and fetches its PlayerKinematics for jump handling; 0
            // follows the car model.
            if (pCamerData["IsFix"] == 1)
            {
                pTransform = PlayerManager.GetPlayer().CarBody.transform;
                Instance.m_PlayerKin = pTransform.GetComponent<PlayerKinematics>();
            }
            else
            {
                pTransform = PlayerManager.GetPlayer().CarModel.transform;
            }
            Instance.car = pTransform;
        }

        Camera.main.farClipPlane = pCamerData["Far"];
        Camera.main.fieldOfView = pCamerData["Fov"];
    }

    /// <summary>
    /// Re-picks the target from the isFix value saved by the last ChangeCamer that changed the
    /// follow target. Distances and lens settings are left untouched.
    /// </summary>
    public static void ResetFollowObj()
    {
        Transform pTransform = null;

        if (Instance.isFix == 1)
        {
            pTransform = PlayerManager.GetPlayer().CarBody.transform;
        }
        else
        {
            pTransform = PlayerManager.GetPlayer().CarModel.transform;
        }
        Instance.car = pTransform;
    }

    /// <summary>
    /// Each call is counted. It cancels a running return and starts DoMoveFront unless one is
    /// already running, in which case that one keeps its current speed.
    /// </summary>
    public static void StartMove()
    {
        Instance.m_StateCount++;

        if (Instance.m_InMoveBack)
        {
            Instance.m_InMoveBack = false;
            Instance.StopCoroutine("DoMoveBack");
        }
        if (!Instance.m_InMoveFront)
        {
            Instance.m_InMoveFront = true;
            Instance.m_MoveSpeed = Config.CameraFS;
            Instance.StartCoroutine("DoMoveFront");
        }
    }

    /// <summary>
    /// Balances one StartMove. Only when the count reaches zero does it stop the forward move and
    /// start DoMoveBack at Config.CameraBS.
    /// </summary>
    public static void StopMove()
    {
        Instance.m_StateCount--;

        if (Instance.m_StateCount > 0)
        {
            return;
        }

        if (Instance.m_InMoveFront)
        {
            Instance.m_InMoveFront = false;
            Instance.StopCoroutine("DoMoveFront");
        }
        if (!Instance.m_InMoveBack)
        {
            Instance.m_InMoveBack = true;
            Instance.m_MoveSpeed = Config.CameraBS;
            Instance.StartCoroutine("DoMoveBack");
        }
    }


    /// <summary>
    /// Disabling stops LateUpdate and FixedUpdate and sets the far clip plane to 1000. Enabling
    /// reapplies the last resolved preset, which restores its far plane and target.
    /// </summary>
    public static void SetEnable(bool pEnable)
    {
        Instance.enabled = pEnable;
        if (pEnable)
        {
            ChangeCamer(Instance.m_CamerDataIndex);
        }
        else
        {
            Camera.main.farClipPlane = 1000;
        }
    }

    public static void FitFollowNow()
    {
        Instance._FitFollowNow();
    }



    private void OnCameraChange(int pIndex)
    {
        ChangeCamer(pIndex);
    }



    private void LateUpdate()
    {
        if (car == null)
        {
            return;
        }
        if (islock == false)
        {
            return;
        }

        // currentAngle is the target yaw sampled in FixedUpdate; wantedHeight is the world y the
        // camera is damped toward.
        float currentAngle = rotationVector.y;
        float wantedHeight = car.position.y + height;

        // currentHeight starts as the camera's yaw in degrees and currentRotationAngle as its
        // world y; both are damped below.
        float currentHeight = transform.eulerAngles.y;
        float currentRotationAngle = transform.position.y;

        if (m_PlayerKin != null)
        {
            // During a jump or lift the base keeps the pre-jump y, so the look point does not
            // bounce. The camera's own y is replaced later by the damped height anyway.
            if (m_PlayerKin.IsJumping || m_PlayerKin.IsLifting)
            {
                // 由于是fllow 不要跟随物体的抖动，而是跳跃瞬间的高度作为基点
                m_Position = new Vector3(car.position.x, m_PlayerKin.BeforeJumpCarPosY, car.position.z);
                centerPosition = new Vector3(car.position.x, m_PlayerKin.BeforeJumpCarPosY, car.position.z);
            }
            else
            {
                m_Position = car.position;
                centerPosition = car.transform.position;
            }
        }
        else
        {
            m_Position = car.position;
            centerPosition = car.transform.position;
        }

        {
            if (PlayerManager.GetPlayer().IsClimbing())
            {
                mCurHeightDamping = ClimbHeightDamping;
            }
            else
            {
                mCurHeightDamping = heightDamping;
            }
            // Each lerp factor is damping × deltaTime, which Mathf clamps to 1. For example, a
            // damping of 10 at 60 fps closes about 0.17 of the gap per frame, while 1000 (climbing
            // or FitFollowNow) gives 1, a snap.
            currentHeight = Mathf.LerpAngle(currentHeight, currentAngle, rotationDamping * Time.deltaTime);

            currentRotationAngle = Mathf.Lerp(currentRotationAngle, wantedHeight, mCurHeightDamping * Time.deltaTime);
        }

        Quaternion currentRotation = Quaternion.Euler(0, currentHeight, 0);
        // Steps back from the target along its damped yaw by the preset distance plus the
        // collision offset. For example, yaw 0 and distance 6.5 place the camera 6.5 units toward
        // -z.
        m_Position -= currentRotation * Vector3.forward * GetDistance();
        m_Position.y = currentRotationAngle;

        transform.position = m_Position;
        // The look point sits centerHeight above the base, minus the tilt offset worked out below.
        centerPosition.y += centerHeight;

        //调试使用
        if (testWWW)
        {
            testWWW = false;
            if (StatusCameraUpOrDown == NormalCameraStatus)
            {
                StatusCameraUpOrDown = DownCameraStatus;
            }
            else if (StatusCameraUpOrDown == DownCameraStatus)
            {
                StatusCameraUpOrDown = UpCameraStatus;
            }
        }


        // Down grows the offset to at most 0.7, lowering the look point. Up shrinks it back to 0
        // and then returns to Normal. Normal holds it at 0.
        if (StatusCameraUpOrDown == DownCameraStatus)
        {
            curChangeHeight += Time.deltaTime * maxChangeHeight / DurationChangeHeight;
            if (curChangeHeight > maxChangeHeight)
            {
                curChangeHeight = maxChangeHeight;
            }
        }
        else if (StatusCameraUpOrDown == UpCameraStatus)
        {
            curChangeHeight -= Time.deltaTime * maxChangeHeight / DurationChangeHeight;

            if (curChangeHeight < 0)
            {
                curChangeHeight = 0;

                StatusCameraUpOrDown = NormalCameraStatus;
            }
        }
        else if (StatusCameraUpOrDown == NormalCameraStatus)
        {
            curChangeHeight = 0;
        }

        centerPosition.y -= curChangeHeight;

        transform.LookAt(centerPosition);
    }

    /// <summary>
    /// Sets both damping values to 1000 so the next frames snap to the target, and passes the old
    /// values to TimeManager so BackSpeed can restore them.
    /// </summary>
    private void _FitFollowNow()
    {
        TimeManager.AddTimeBack(BackSpeed, 1f, 0, 1, new object[] { rotationDamping, heightDamping });
        rotationDamping = 1000;
        heightDamping = 1000;
    }

    private void BackSpeed(object[] pArgs)
    {
        rotationDamping = (float)pArgs[0];
        heightDamping = (float)pArgs[1];
    }

    /// <summary>
    /// Yaw is read in the physics step and reaches LateUpdate through rotationVector.
    /// </summary>
    private void FixedUpdate()
    {
        if (car == null)
        {
            return;
        }
        rotationVector.y = car.eulerAngles.y;
    }

    private float GetDistance()
    {
        return distance + m_CarMoveDis;
    }

    public bool testWWW = false;

    /// <summary>
    /// 减少速度
    /// </summary>
    private void ReduceMoveSpeed()
    {
        // Speed falls by 0.004 per step but never below 0.03, so every step still moves the offset
        // by at least that much.
        m_MoveSpeed -= 0.004f;
        if (m_MoveSpeed < m_MinSpeed)
        {
            m_MoveSpeed = m_MinSpeed;
        }
    }

    /// <summary>
    /// 车子碰撞引起追尾镜头改变
    /// </summary>
    /// <returns></returns>
    private IEnumerator DoMoveFront()
    {
        // About every 0.01 s the speed decays first and is then added. For example, starting at
        // 0.05 the offset grows by 0.046, 0.042, 0.038, 0.034, then 0.03 per step, clamped at
        // Config.CameraML.
        while (m_CarMoveDis < Config.CameraML)
        {
            ReduceMoveSpeed();
            m_CarMoveDis += m_MoveSpeed;
            if (m_CarMoveDis > Config.CameraML)
            {
                m_CarMoveDis = Config.CameraML;
            }
            yield return new WaitForSeconds(0.01f);
        }

        Instance.m_InMoveFront = false;
    }

    private IEnumerator DoMoveBack()
    {
        // Same stepping in reverse from Config.CameraBS, clamped at 0. Clearing m_InMoveBack at
        // the end lets StopMove start a new return.
        while (m_CarMoveDis > 0)
        {
            ReduceMoveSpeed();
            m_CarMoveDis -= m_MoveSpeed;
            if (m_CarMoveDis < 0)
            {
                m_CarMoveDis = 0;
            }
            yield return new WaitForSeconds(0.01f);
        }
        Instance.m_InMoveBack = false;
    }

    public static void UnlockCameraFollow()
    {
        islock = false;
    }

    /// <summary>
    /// Does nothing while the current GK object is a CgShow, so the camera stays unlocked through
    /// that show.
    /// </summary>
    public static void LockCameraFollow()
    {
        if (GKManager.CurGKObject() != null &&
            GKManager.CurGKObject().gkType == GKType.CgShow)
        {
            return;
        }

        islock = true;
    }
}
