/*
 * Makes a sprite blink at random intervals: a Task-wrapped coroutine toggles the part, toggles it
 * back flashD seconds later, then waits a random time within intervals.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FlashPart {
    public UISprite part;
    public float flashD = 0.2f;
    public Vector2 intervals = new Vector2(1, 3);
    float duration;
    public bool defStatus;

    public void Init() {
        this.part.cachedGameObject.SetActive(defStatus);
    }

    Task task;

    /// <summary>
    /// The Task is created once and then only paused or resumed; Stop discards it so the next Play
    /// starts a fresh loop.
    /// </summary>
    public void Play(bool value) {
        if (task == null) {
            task = new Task(OnFlash());
        }
        if (value) task.Unpause();
        else task.Pause();
    }

    IEnumerator OnFlash() {
        while (true) {
            duration = UnityEngine.Random.Range(intervals.x, intervals.y);
            Flash();
            vp_Timer.In(flashD, Flash);
            yield return new WaitForSeconds(duration);
        }
    }

    void Flash() {
        bool b = !part.cachedGameObject.activeSelf;
        part.cachedGameObject.SetActive(b);
    }

    public void Stop() {
        if (task != null) task.Stop();
        task = null;
    }
}
