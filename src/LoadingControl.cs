/*
 * FakeLoading runs a timed progress bar on the shared loading screen. Play shows the screen and
 * runs the immediate callback. A coroutine Task then raises percent by the elapsed time each
 * frame; once percent reads at least 1, it calls after, hides the screen and stops. UILoadingBase
 * gives each loading screen its own per-frame coroutine that calls UpdateProgress while the screen
 * is enabled.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 加载界面
/// </summary>
public class FakeLoading
{
    private float duration;
    private float t;
    private UILoadingBase loading;
    private bool isEnable;
    private Task task;
    private Action after;

    /// <summary>
    /// With the constructor private, the static instance is the only object. A second Play reuses
    /// its fields and replaces the task reference.
    /// </summary>
    private FakeLoading() { }

    /// <summary>
    /// 唯一实例
    /// </summary>
    public readonly static FakeLoading instance = new FakeLoading();

    public void Play(float duration, Action immediate, Action after = null)
    {
        UIChange.ShowLoadingFor(GameType.Infinite, false);
        loading = UIChange.loading;
        this.duration = duration;
        if (immediate != null)
        {
            immediate();
        }
        this.after = after;
        isEnable = true;
        t = 0f;
        task = new Task(Load(), true);
    }

    IEnumerator Load()
    {
        while (isEnable)
        {
            t += Time.deltaTime;
            // Example: with a duration of 2 and 0.5 s elapsed, the value set is 0.25. The check
            // below reads the getter back, and in UIBarLoading that getter returns the drawn bar's
            // width ratio, so the end waits for the bar animation to fill.
            loading.percent = t / duration;
            if (loading.percent >= 1f)
            {
                isEnable = false;
                if (after != null)
                {
                    after();
                }
                loading.Hide();
                Stop();
            }
            yield return new WaitForEndOfFrame();
        }
    }

    public void Stop()
    {
        if (task != null)
        {
            task.Stop();
        }
    }
}


/// <summary>
/// 加载界面基类 
/// </summary>
public abstract class UILoadingBase : UIBase
{
    /// <summary>
    /// Each loading screen's own, so hiding one does not stop another one showing.
    /// </summary>
    protected Task updateTask;

    public abstract float percent { get; set; }

    protected abstract void UpdateProgress();

    protected virtual void OnEnable()
    {
        // A new task starts on every enable, and OnDisable stops it, so progress updates run only
        // while the screen is active.
        updateTask = new Task(UpdateCorutine(), true);
    }

    IEnumerator UpdateCorutine()
    {
        while (true)
        {
            UpdateProgress();
            yield return new WaitForEndOfFrame();
        }
    }

    protected virtual void OnDisable()
    {
        if (updateTask != null)
        {
            updateTask.Stop();
        }
    }
}
