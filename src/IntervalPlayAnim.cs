/*
 * Replays a non-looping sprite animation on a repeating timer, hiding it after each run; a looping
 * one is simply restarted on Play(true). Play(false) and disable cancel the timer and hide the
 * animation.
 */
using UnityEngine;

public class IntervalPlayAnim : MonoBehaviour {
    public int waitFrames = 6;
    public UISpriteAnimation anim;
    public bool isDelayFirstTime = false;
    float time;
    GameObject instance;
    vp_Timer.Handle timer;

    bool isCached;

    void Awake() {
        Cached();
    }

    void Cached() {
        if (!isCached) {
            isCached = true;
            instance = anim.gameObject;
            anim.RebuildSpriteList();
            if (!anim.loop) {
                // One period covers the animation plus waitFrames of pause: 12 frames at 12 fps
                // with 6 wait frames repeats every 1.5 seconds.
                time = (waitFrames + anim.frames) * 1f / anim.framesPerSecond;
                anim.finished += () => {
                    instance.SetActive(false);
                };
            }
        }
    }

    public void Play(bool value) {
        Cached();

        if (value) {
            if (!anim.loop) {
                // A running timer is kept, so repeated Play(true) calls do not stack timers.
                if (timer == null) {
                    if (!isDelayFirstTime) Restart();
                    timer = new vp_Timer.Handle();
                    vp_Timer.In(time, Restart, -1, timer);
                }
            }
            else {
                Restart();
            }
        }
        else {
            Stop();
        }
    }

    void Restart() {
        anim.Reset();
        instance.SetActive(true);
    }

    public void Stop() {
        if (timer != null) timer.Cancel();
        timer = null;
        instance.SetActive(false);
    }

    public void OnDisable() {
        Stop();
    }
}
