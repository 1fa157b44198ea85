/*
 * Moves the main camera between the pose it had on first use (origin) and a target ObjectSet
 * chosen by InMain, InReady or InBuyAndUpgrade. The component enables itself for a zoom, and
 * Update advances t by dir × deltaTime / duration and disables the component at either end. Awake
 * registers the static instance and starts the component disabled. One of the In methods must set
 * end before a zoom runs, because Update reads it.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectSet
{
    public Vector3 pos;

    public Vector3 rotation;
}

public class RobotZoom : MonoBehaviour
{
    public static RobotZoom instance;

    private ObjectSet origin;

    private ObjectSet end;

    public ObjectSet main;

    public ObjectSet buyAndupgrade;

    public ObjectSet ready;

    private Camera cam;

    private Transform camTrans;

    private Vector3 srcPos;

    private Vector3 euler;

    private float t;

    private int dir;

    private float duration = 1f;

    public void InMain()
    {
        this.end = this.main;
    }

    public void InReady()
    {
        this.end = this.ready;
    }

    public void InBuyAndUpgrade()
    {
        this.end = this.buyAndupgrade;
    }

    private void Awake()
    {
        RobotZoom.instance = this;
        base.enabled = false;
    }

    private void OnLoad(Camera cam)
    {
        this.cam = cam;
        this.camTrans = cam.transform;
        this.origin = new ObjectSet();
        this.origin.pos = this.camTrans.position;
        this.origin.rotation = this.camTrans.eulerAngles;
    }

    /// <summary>
    /// origin is captured from Camera.main only on the first Begin. Clamping t lets a reversed zoom
    /// continue from the current point. Durations below 0.1 s are raised to 0.1. For example,
    /// ZoomOut(0.5) from t = 0 reaches t = 1 after 0.5 s.
    /// </summary>
    private void Begin(float duration)
    {
        if (this.cam == null)
        {
            this.OnLoad(Camera.main);
        }
        this.t = Mathf.Clamp01(this.t);
        this.duration = ((duration >= 0.1f) ? duration : 0.1f);
        base.enabled = true;
    }

    public void ZoomOut(float duration = 0.5f)
    {
        this.Begin(duration);
        this.dir = 1;
    }

    public void ZoomIn(float duration = 0.3f)
    {
        this.Begin(duration);
        this.dir = -1;
    }

    private void Update()
    {
        this.t += (float)this.dir * Time.deltaTime / this.duration;
        if (this.dir > 0 && this.t >= 1f)
        {
            base.enabled = false;
        }
        if (this.dir < 0 && this.t <= 0f)
        {
            base.enabled = false;
        }
        // On the frame where t passes 0 or 1, Vector3.Lerp clamps it, so the camera lands exactly
        // on the end pose.
        this.camTrans.position = Vector3.Lerp(this.origin.pos, this.end.pos, this.t);
        // The angles are interpolated as three plain numbers, component by component.
        this.camTrans.eulerAngles = Vector3.Lerp(this.origin.rotation, this.end.rotation, this.t);
    }

    /// <summary>
    /// Needs camTrans, which is set by the first Begin. It leaves t and enabled unchanged.
    /// </summary>
    public void Reset()
    {
        this.camTrans.position = this.origin.pos;
        this.camTrans.eulerAngles = this.origin.rotation;
    }
}
