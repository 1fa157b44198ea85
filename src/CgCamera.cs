/*
 * Single instance that moves Camera.main for one story camera action. SetCameraPath clears the
 * previous action's state and moves the camera to the path root. It then either places the camera
 * statically, when there is no CameraPath component, or sends it along the path with a
 * CameraPathAnimator. Static placement ends the action at once through StoryManager.FinishAction.
 * Animated placement registers a listener object in CgObjectManager.AnimEventList. Look-at is done
 * by a CgCameraLookAt component and follow by parenting the camera or the path.
 */
using UnityEngine;

public class CgCamera
{
    private bool m_IsMove;
    private ActCgCamera m_Action;

    private Transform m_MainCamera;
    private Transform m_CameraPath;
    private CameraPathAnimator m_CameraPathAnimator;

    private Transform m_LookAt;
    private Transform m_Follow;

    /// <summary>
    /// This runs from the static initializer of Instance, so Camera.main must exist the first time
    /// the class is used.
    /// </summary>
    private CgCamera()
    {
        m_IsMove = false;
        m_MainCamera = Camera.main.camera.transform;
    }
    public static CgCamera Instance = new CgCamera();

    /// <summary>
    /// 镜头控制, pCgCamera相机路径
    /// </summary>
    /// <param name="pCgCamera"></param>
    public void SetCameraPath(ActCgCamera pCgCamera)
    {
        // Release first detaches the camera and turns off look-at left from a previous action.
        Release();

        m_CameraPath = pCgCamera.MovePathTransform;
        // The camera goes to the path root before the path type is checked, so an animated path
        // also starts from there.
        m_MainCamera.position = m_CameraPath.position;
        m_Action = pCgCamera;
        m_CameraPath = pCgCamera.MovePathTransform;
        m_LookAt = pCgCamera.LookAtTransform;
        m_Follow = pCgCamera.FollowTransform;

        // GetComponentInChildren also checks the path object itself.
        CameraPath path = m_CameraPath.GetComponentInChildren<CameraPath>();
        if (!path)
        {
            SetCameraDirection(m_CameraPath);
        }
        else
        {
            SetCameraAnim(m_CameraPath);
        }
    }

    /// <summary>
    /// 设置镜头动画
    /// </summary>
    /// <param name="pCameraPath"></param>
    private void SetCameraAnim(Transform pCameraPath)
    {
        m_CameraPathAnimator = pCameraPath.GetComponentInChildren<CameraPathAnimator>();
        // Without an animator one is added to the first child. If no child exists, the camera is
        // placed statically instead.
        if (!m_CameraPathAnimator)
        {
            GameObject obj = pCameraPath.childCount > 0 ? ToolDispose.FirstChildLevel(pCameraPath.gameObject, 1) : null;
            if (obj != null)
            {
                m_CameraPathAnimator = obj.AddComponent<CameraPathAnimator>();
            }
            else
            {
                SetCameraDirection(pCameraPath);
                return;
            }
        }

        // The listener goes into CgObjectManager.AnimEventList so that CGManager.ClearCG can
        // destroy it through CgObjectManager.Release.
        CreateAnimListener();

        m_IsMove = true;
        // The animator moves the main camera's own transform along the path.
        m_CameraPathAnimator.animationObject = m_MainCamera;
        m_CameraPathAnimator.pathSpeed = m_Action.speed;

        // Only the branch with neither Follow nor LookAt calls Play directly. The LookAt and
        // Follow branches set playOnStart instead.
        if (m_LookAt)
        {
            m_CameraPathAnimator.orientationMode = CameraPathAnimator.orientationModes.target;
            m_CameraPathAnimator.orientationTarget = m_LookAt;
            m_CameraPathAnimator.playOnStart = true;
        }

        if (m_Follow)
        {
            // Follow re-parents the path's grandparent under the Follow transform.
            m_CameraPathAnimator.transform.parent.parent = m_Follow;
            m_CameraPathAnimator.orientationMode = CameraPathAnimator.orientationModes.target;
            m_CameraPathAnimator.orientationTarget = m_LookAt;
            m_CameraPathAnimator.playOnStart = true;
        }
        else if (!m_Follow && !m_LookAt)
        {
            m_CameraPathAnimator.orientationMode = CameraPathAnimator.orientationModes.followpath;
            CameraAnimPlay();
        }
    }

    /// <summary>
    /// 创建动画监听器
    /// </summary>
    private void CreateAnimListener()
    {
        GameObject animListenenr = new GameObject();
        animListenenr.name = "_AnimListener";
        CameraPathEventListener cameraPathListener = animListenenr.AddComponent<CameraPathEventListener>();

        if (!m_CameraPathAnimator)
            return;

        cameraPathListener.animator = m_CameraPathAnimator;
        CgObjectManager.AnimEventList.Add(animListenenr);
    }

    /// <summary>
    /// 设置镜头方位
    /// </summary>
    /// <param name="pTrans"></param>
    private void SetCameraDirection(Transform pTrans)
    {
        // The four Follow and LookAt combinations each get their own case. With neither, the
        // camera also copies the point's rotation.
        m_MainCamera.position = pTrans.position;

        if (!m_LookAt && !m_Follow)
        {
            m_MainCamera.rotation = pTrans.rotation;
        }
        else if (m_Follow && m_LookAt)
        {
            // Assigning Transform.parent keeps the camera's world position, so from now on it
            // moves with Follow.
            m_MainCamera.parent = m_Follow;
            // CgCameraLookAt keeps tracking the target over time, and Transform.LookAt turns the
            // camera right away.
            SetLookAt(m_LookAt);
            m_MainCamera.LookAt(m_LookAt);
        }
        else if(m_Follow && !m_LookAt)
        {
            m_MainCamera.parent = m_Follow;
        }
        else if (!m_Follow && m_LookAt)
        {
            SetLookAt(m_LookAt);
            m_MainCamera.LookAt(m_LookAt);
        }

        // A static placement has nothing to wait for, so the action is finished at once.
        StoryManager.FinishAction(m_Action);
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    private void CameraAnimPlay()
    {
        // m_IsMove is true only after SetCameraAnim has set up an animator.
        if (m_IsMove && m_CameraPathAnimator)
            m_CameraPathAnimator.Play();
    }

    /// <summary>
    /// 设置设置LookAt
    /// </summary>
    private void SetLookAt(Transform pTarget)
    {
        // The component is reused across actions. Release only clears its lookAt flag and does not
        // remove it.
        CgCameraLookAt cgCamera = m_MainCamera.GetComponent<CgCameraLookAt>();
        if (!cgCamera)
            cgCamera = m_MainCamera.gameObject.AddComponent<CgCameraLookAt>();
        cgCamera.Target = pTarget;
        cgCamera.lookAt = true;
    }

    /// <summary>
    ///  释放
    /// </summary>
    public void Release()
    {
        // m_Action and the camera's position and rotation are left as they are.
        m_IsMove = false;
        m_CameraPath = null;
        m_CameraPathAnimator = null;

        m_LookAt = null;
        m_Follow = null;
        // Detaching keeps the camera's world position, so it stays where the last action left it.
        m_MainCamera.parent = null;
        CgCameraLookAt cgCamera = m_MainCamera.GetComponent<CgCameraLookAt>();
        if (cgCamera)
            cgCamera.lookAt = false;
    }
}
