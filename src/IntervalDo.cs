/*
 * Invokes a UnityEvent repeatedly every frames+actFrames frames at frameRate, starting on enable
 * when isEnableDO is set and cancelled on disable.
 */
using UnityEngine;

public class IntervalDo : MonoBehaviour {
    public bool isEnableDO = false;
    public int frames = 6;
    public int actFrames = 12;
    public int frameRate = 12;
    public bool isDirectPlay = true; //立即播放一次
    public UnityEngine.Events.UnityEvent act;

    vp_Timer.Handle handle;
    private float interval;

    protected virtual void Awake() {
        // With defaults, 6+12=18 frames at 12 per second gives a 1.5 second interval; frameRate is
        // clamped to at least 1.
        frames += actFrames;
        frameRate = Mathf.Clamp(frameRate, 1, frameRate);
        interval = 1f / frameRate * frames;
        handle = new vp_Timer.Handle();
    }

    void OnEnable() {
        if (isEnableDO) Play();
    }

    public void Play() {
        if (isDirectPlay && interval > 0) Do();
        vp_Timer.In(this.interval, Do, -1, handle);
    }

    protected virtual void Do() {
        act.Invoke();
    }

    void OnDisable() {
        if (handle != null) handle.Cancel();
    }
}
