/*
 * Runs the flight buff for the player's car as staged steps. The constructor finds the car root,
 * body, main camera and the Box, BoxHead and shadow children, and records their heights. OnStart
 * attaches wings and registers BeginFlying, which tweens the body up, forward and to a larger
 * scale while the camera rises. When the scale tween finishes, EndToTop pins the children and
 * calls SetCarSpeedTemp(2). OnEnd either reverses all of this over timeUp and then runs ResetPos,
 * or restores everything at once through EndOnFinish when isEndFinished is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Fly : BuffEffect
{
    /// <summary>
    /// The body rises hUp in local y and moves hFront forward in z, and the camera rises hUpCamera;
    /// the descent applies the same amounts negated.
    /// </summary>
    private float hUp = 1.5f;
    private float hUpCamera = 2.5f;
    private float hFront = 4.5f;

    /// <summary>
    /// Multiplies both the body's scale and the recorded child heights in EndToTop: a local scale
    /// of 1 grows to 1.5, and a Box height of 0.4 is set to 0.6.
    /// </summary>
    private float scaleUp = 1.5f;
    private float timeUp = 1.0f;

    private float rCollider = 1f;
    private float rColliderScale = 1f;

    private LoadWeaponModelInUI m_WeaponLoader;

    //车身页面 没有经过缩放
    private GameObject m_PlayerCar;
    private GameObject m_PlayerCarBody;

    private GameObject m_PlayerMainCamera;

    //车身物体 被缩放过
    private Transform m_PlayerCarBodyMesh;

    private GameObject m_Box;
    private float mBoxY;
    private Vector3 vBoxLocalPosition;

    private GameObject m_BoxHead;
    private float mBoxHeadY;
    private Vector3 vBoxHeadLocalPosition;

    private GameObject m_Shadow;
    private float mBoxShadowY;
    private Vector3 vShadowLocalPosition;

    private TweenScale sacleTween;
	private UpDownMove moveUpDownCarbody;
	private UpDownMove moveUpDownMainCamera;

	private ChangeHeightByScale csBox;
	private ChangeHeightByScale csBoxHead;
	private ChangeHeightByScale csShadow;

    /// <summary>
    /// These static phase flags are shared by all instances. isInUpOrDown marks ascent or descent,
    /// and isInFly runs from OnStart until the reset. isInFlySteady runs from reaching the top
    /// until OnEnd. isEndFinished, if set before OnEnd, selects the instant ending.
    /// </summary>
    public static bool isInUpOrDown = false;
    public static bool isInFly = false;
    public static bool isInFlySteady = false;
    public static bool isEndFinished = false;

    public Fly()
    {
        isEndFinished = false;

        m_WeaponLoader = new LoadWeaponModelInUI();

        m_PlayerCar = PlayerManager.GetPlayer().CarBody.transform.root.gameObject;
        m_PlayerCarBody = PlayerManager.GetPlayer().CarBody;
        m_PlayerMainCamera = GameObject.FindGameObjectWithTag("MainCamera");

        m_PlayerCarBodyMesh = PlayerManager.GetPlayer().MeshModel.transform;

        // Box and BoxHead are looked up by exact name directly under the mesh, and their world y
        // and local position are captured before any flight moves them.
        m_Box = m_PlayerCarBodyMesh.FindChild("Box").gameObject;
        if (m_Box == null)
        {
            Debug.LogError("Can not find Box!");
        }
        mBoxY = m_Box.transform.position.y;
        vBoxLocalPosition = m_Box.transform.localPosition;

        m_BoxHead = m_PlayerCarBodyMesh.FindChild("BoxHead").gameObject;
        if (m_BoxHead == null)
        {
            Debug.LogError("Can not find BoxHead!");
        }
        mBoxHeadY = m_BoxHead.transform.position.y;
        vBoxHeadLocalPosition = m_BoxHead.transform.localPosition;

        bool isFind = false;
        string name;
        // The shadow is the first direct child whose name contains SHADOW in any letter case, for
        // example car_shadow or Shadow01.
        foreach (Transform tf in m_PlayerCarBodyMesh)
        {
            name = tf.name.ToUpper();
            if (name.Contains("SHADOW"))
            {
                m_Shadow = tf.gameObject;
                isFind = true;
                break;
            }
        }

        if(!isFind)
        {
            Debug.LogError("Can not find SHADOW!");
        }
        mBoxShadowY = m_Shadow.transform.position.y;
        vShadowLocalPosition = m_Shadow.transform.localPosition;
    }

    public override void OnStart()
    {
        isInFly = true;

        m_WeaponLoader.JustLoadWing(m_PlayerCar, 400010);

		// Any earlier BeginFlying registration is removed first; delegates for the same method and
		// target compare equal, so the new instance can match it.
		TimeManager.RemoveTimeBack(new TimeBackHandle(BeginFlying));
        TimeManager.AddTimeBack(new TimeBackHandle(BeginFlying), 0f, timeUp, 1);
    }

    void BeginFlying(params object[] pArgs)
    {
        //Scale
        sacleTween = m_PlayerCarBody.AddComponent<TweenScale>();
        // The body grows from its current scale to scaleUp times it, for example (1,1,1) to
        // (1.5,1.5,1.5), over timeUp.
        sacleTween.from = m_PlayerCarBody.transform.localScale;
        sacleTween.to = scaleUp * sacleTween.from;
        sacleTween.duration = timeUp;
        sacleTween.style = UITweener.Style.Once;
        sacleTween.method = UITweener.Method.Linear;
        // EndToTop unregisters itself when it runs, so when the reverse play in OnEnd finishes,
        // EndToTop is not called a second time.
        EventDelegate.Add(sacleTween.onFinished, EndToTop, true);
        sacleTween.PlayForward();

        //Y
        moveUpDownCarbody = m_PlayerCarBody.AddComponent<UpDownMove>();
		moveUpDownCarbody.from = m_PlayerCarBody.transform.localPosition.y;
        moveUpDownCarbody.to = moveUpDownCarbody.from + hUp;
        moveUpDownCarbody.fromZ = 0;
        moveUpDownCarbody.toZ = 0 + hFront;
        moveUpDownCarbody.isChangeCameraDis = true;
        moveUpDownCarbody.duration = timeUp;
        moveUpDownCarbody.isBegin = true;
        
        moveUpDownMainCamera = m_PlayerMainCamera.AddComponent<UpDownMove>();
        moveUpDownMainCamera.from = m_PlayerMainCamera.transform.localPosition.y;
        moveUpDownMainCamera.to = moveUpDownMainCamera.from + hUpCamera;
        moveUpDownMainCamera.duration = timeUp;
		moveUpDownMainCamera.isBegin = true;

        //Box
        csBox = m_Box.AddComponent<ChangeHeightByScale>();
        csBox.baseHeight = mBoxY;
        csBox.isRunning = true;
        
        csBoxHead = m_BoxHead.AddComponent<ChangeHeightByScale>();
        csBoxHead.baseHeight = mBoxHeadY;
        csBoxHead.isRunning = true;
        
        csShadow = m_Shadow.AddComponent<ChangeHeightByScale>();
        csShadow.baseHeight = mBoxShadowY;
        csShadow.isRunning = true;
        
        isInUpOrDown = true;
    }

    void EndToTop()
    {
        EventDelegate.Remove(sacleTween.onFinished, EndToTop);

        // Each child is set to scaleUp times its recorded world y, for example Box 0.4 to 0.6, and
        // its adjuster is then stopped so it stays there.
        float yMesh = scaleUp * mBoxY;
        Vector3 vPMesh =m_Box.transform.position;
        vPMesh = new Vector3(vPMesh.x, yMesh, vPMesh.z);
        m_Box.transform.position = vPMesh;

        float yMeshHead = scaleUp * mBoxHeadY;
        Vector3 vPMeshHead =m_BoxHead.transform.position;
        vPMeshHead = new Vector3(vPMeshHead.x, yMeshHead, vPMeshHead.z);
        m_BoxHead.transform.position = vPMeshHead;

        float yMeshShadow = scaleUp * mBoxShadowY;
        Vector3 vPMeshShadow =m_Shadow.transform.position;
        vPMeshShadow = new Vector3(vPMeshShadow.x, yMeshShadow, vPMeshShadow.z);
        m_Shadow.transform.position = vPMeshShadow;
        
        csBox.isRunning = false;
		csBoxHead.isRunning = false;
		csShadow.isRunning = false;

        PlayerManager.GetPlayer().SetCarSpeedTemp(2f);

        isInUpOrDown = false;

        isInFlySteady = true;
    }

    void EndToBottom()
    {
        // Reuses the body's UpDownMove, starting from the car root's local y and going down by
        // hUp, with z running from 0 to -hFront.
        moveUpDownCarbody.from = m_PlayerCar.transform.localPosition.y;
        moveUpDownCarbody.to = moveUpDownCarbody.from - hUp;
        moveUpDownCarbody.duration = timeUp;
        moveUpDownCarbody.isBegin = true;
        
        moveUpDownMainCamera = m_PlayerMainCamera.AddComponent<UpDownMove>();
        moveUpDownMainCamera.from = m_PlayerMainCamera.transform.localPosition.y;
        moveUpDownMainCamera.to = moveUpDownMainCamera.from - hUpCamera;
        moveUpDownCarbody.fromZ = 0;
        moveUpDownCarbody.toZ = 0 - hFront;
        moveUpDownCarbody.isChangeCameraDis = true;
        moveUpDownMainCamera.duration = timeUp;
        moveUpDownMainCamera.isBegin = true;
    }

    void ResetPos(params object[] pArgs)
    {
        // Returns when Box no longer exists, for example when the car was destroyed before this
        // timed callback; Unity's null check also treats destroyed objects as null.
        if (m_Box == null)
        {
            return;
        }

        m_Box.transform.localPosition = vBoxLocalPosition;
        m_BoxHead.transform.localPosition = vBoxHeadLocalPosition;
        m_Shadow.transform.localPosition = vShadowLocalPosition;

        csBox.isRunning = false;
        csBoxHead.isRunning = false;
        csShadow.isRunning = false;

        isInUpOrDown = false;

        isInFly = false;

        ClearSomeScriptComponents();

        ReleaseWing();
    }

    void ReleaseWing()
    {
        m_WeaponLoader.ReleaseWeapon(3f, 50f, 1.5f, .5f ,m_WeaponLoader);
    }

    public void ClearWingEnd()
    {
    }

    void ClearAllComponents()
    {
        ClearWing();

        ClearSomeScriptComponents();
    }

    void ClearWing()
    {
        if (m_WeaponLoader != null)
            m_WeaponLoader.Clear();
    }

    void ClearSomeScriptComponents()
    {
        UnityEngine.Object.Destroy(sacleTween);
		UnityEngine.Object.Destroy(moveUpDownCarbody);
		UnityEngine.Object.Destroy(moveUpDownMainCamera);
		UnityEngine.Object.Destroy(csBox);
		UnityEngine.Object.Destroy(csBoxHead);
		UnityEngine.Object.Destroy(csShadow);
    }

    public override void OnEnd()
    {
        isInFlySteady = false;

        // A null tween means BeginFlying has not run or its components are gone, so only the
        // pending registration is removed and isInFly is cleared.
        if (sacleTween == null)
        {
           Debug.LogError("Have been cleared!");
            TimeManager.RemoveTimeBack(new TimeBackHandle(BeginFlying));
            isInFly = false;
            return;
        }

        // This branch resets isEndFinished, so the next flight ends with the normal descent.
        if (isEndFinished)
        {
            EndOnFinish();
            isEndFinished = false;
            PlayerObject endPlayer = PlayerManager.GetPlayer();
            if (endPlayer != null)
            {
                endPlayer.SetCarSpeedTemp(1f);
            }
            return;
        }
        
		TimeManager.RemoveTimeBack(new TimeBackHandle(BeginFlying));
        // The reverse tween shrinks the body while EndToBottom lowers it and the adjusters track
        // height again; after timeUp, ResetPos puts the children back at their stored local
        // positions.
        sacleTween.PlayReverse();
        EndToBottom();

        csBox.isRunning = true;
        csBoxHead.isRunning = true;
        csShadow.isRunning = true;
        
        TimeManager.AddTimeBack(new TimeBackHandle(ResetPos), 0f, timeUp, 1);

        PlayerObject playerObj = PlayerManager.GetPlayer();
        if (playerObj != null)
        {
            playerObj.SetCarSpeedTemp(1f);
        }

        isInUpOrDown = true;
    }

    /// <summary>
    /// Ends without the descent: the body's scale and the parts' local positions are put back at
    /// once, and components and wings are cleared right away.
    /// </summary>
    public void EndOnFinish()
    {
		TimeManager.RemoveTimeBack(new TimeBackHandle(BeginFlying));
        sacleTween.ResetToBeginning();
        m_Box.transform.localPosition = vBoxLocalPosition;
        m_BoxHead.transform.localPosition = vBoxHeadLocalPosition;
        m_Shadow.transform.localPosition = vShadowLocalPosition;

        //不再向下移动
        csBox.isRunning = false;
        csBoxHead.isRunning = false;
        csShadow.isRunning = false;

        isInUpOrDown = false;
        isInFly = false;

        // This path clears the wings outright, where ResetPos releases them through ReleaseWeapon.
        ClearAllComponents();
    }
}
