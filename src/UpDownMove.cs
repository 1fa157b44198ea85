/*
 * Once isBegin is set, raises or lowers this object over duration seconds, and can change the main
 * camera's follow distance alongside. Each frame adds a slice of (to − from) to local Y and of
 * (toZ − fromZ) to CamerFollow.distance, so these pairs act only as differences. When the time
 * runs out, or when the object is destroyed, a shrinking distance is reset to the camera's current
 * default.
 */
using UnityEngine;

public class UpDownMove : MonoBehaviour
{
    public bool isBegin = false;
    public float duration = 1.0f; // 时长  
    public float from = 0;
    public float to = 0;
    public bool isChangeCameraDis = false;
    public float fromZ = 0;
    public float toZ = 0;
    /// <summary>
    /// Seconds elapsed in the current move; reset to 0 when the move ends.
    /// </summary>
    public float curTime;
    public float detaH = 0;
    public float detaZ = 0;
    GameObject mainCamera = null;
    // Use this for initialization  
    void Start()
    {
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
    }

    void OnDestroy()
    {
        if (isChangeCameraDis)
        {
            if (mainCamera == null)
            {
                mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
            }

            if (mainCamera == null)
            {
                return;
            }

            CamerFollow follow = mainCamera.GetComponent<CamerFollow>();
            if (follow && toZ < fromZ)
            {
                // Both branches set the distance to GetCurCameraDis(), so any difference is
                // removed; this applies only when toZ < fromZ.
                if (follow.distance > follow.GetCurCameraDis())     //还原
                {
                    follow.distance = follow.GetCurCameraDis();
                }
                else if (follow.distance < follow.GetCurCameraDis())   //还原
                {
                    follow.distance = follow.GetCurCameraDis();
                }
            }
        }
    }
    // Update is called once per frame  
    void Update()
    {
        if (isBegin)
        {
            curTime += Time.deltaTime;
            // The frame that passes duration makes no move, so the total covered can fall slightly
            // short of to − from.
            if (curTime > duration)
            {
                curTime = 0;
                isBegin = false;
                if (isChangeCameraDis)
                {
                    if (mainCamera == null)
                    {
                        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
                    }
                    CamerFollow follow = mainCamera.GetComponent<CamerFollow>();
                    if (follow && toZ < fromZ)
                    {
                        if (follow.distance > follow.GetCurCameraDis())     //还原
                        {
                            Debug.Log("wwwwwwww");
                            follow.distance = follow.GetCurCameraDis();
                        }
                        else if (follow.distance < follow.GetCurCameraDis())   //还原
                        {
                            follow.distance = follow.GetCurCameraDis();
                        }
                    }
                }

                return;
            }
            // For example, from 0, to 2 and duration 1 with a 0.02 s frame give 0.04 upward; over
            // one second the slices sum to about 2.
            detaH = Time.deltaTime * (to - from) / duration;
            detaZ = Time.deltaTime * (toZ - fromZ) / duration;
            Vector3 launchPosition = transform.localPosition;

            launchPosition.y += detaH;

            transform.localPosition = launchPosition;

            if (isChangeCameraDis)
            {
                if (mainCamera == null)
                {
                    mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
                }
                CamerFollow follow = mainCamera.GetComponent<CamerFollow>();
                if (follow)
                {
                    follow.distance += detaZ;

                    // When the distance grows, it is capped at the default plus (toZ − fromZ), so
                    // frame timing cannot overshoot that target.
                    if (toZ > fromZ && follow.distance > (toZ - fromZ) + follow.GetCurCameraDis())     //还原
                    {
                        follow.distance = follow.GetCurCameraDis() + (toZ - fromZ);
                    }
                }
            }
        }

    }
}
