/*
 * Shows the player's drift distance and marks each drift goal as it is passed. Start must run
 * first, because it finds the widgets, reads the goals and creates hideTimer. OnEnable shows the
 * group and starts a per-frame task that reads PlayerDrift.DriftDistanceNow into the label. When
 * the distance passes the next goal, that task shows the goal sprite and restarts its tweens.
 * OnDisable delays Hide by hideDelay, and Hide stops the task and plays the group tweens
 * backwards.
 */
using System;
using Holoville.HOTween;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[Serializable]
public class DriftStatus
{
    public float hideDelay = 1.0f;
    public class DriftGoal
    {
        public int meters;
        public string goal;
    }
    /// <summary>
    /// Loaded from Config.DriftJson in Start; only goals[index] is compared, so they are passed in
    /// array order.
    /// </summary>
    private DriftGoal[] goals;

    List<Tweener> groupTween;
    HOTweenComponent goalTween;

    public UIWidget group;
    UILabel lbNow;
    UISprite goal;
    vp_Timer.Handle hideTimer;

    int distance;
    /// <summary>
    /// Index of the next goal not yet passed; reset to 0 whenever the display is cleared.
    /// </summary>
    int index;
    Task updateTask;
    Vector3 srcPos;
    GameObject m_DriftGoalObj;
    
    public void Start()
    {
        goal = Extensions.FindChildWidget<UISprite>(group.cachedTransform, "Goal");
        lbNow = Extensions.FindChildWidget<UILabel>(group.cachedTransform, "M/Value");
        goals = JsonManager.StringToObjects<DriftGoal>(Config.DriftJson);
        hideTimer = new vp_Timer.Handle();
        goalTween = goal.GetComponent<HOTweenComponent>();
    }

    public void OnEnable()
    {
        if (groupTween == null)
            groupTween = group.GetComponent<HOTweenComponent>().generatedTweeners;

        lbNow.text = "0";
        group.cachedGameObject.SetActive(true);
        // A pending hide timer means the display was turned off moments ago, so the hide is
        // cancelled and the goal reset instead of replaying the intro tweens.
        if (!hideTimer.Active)
        {
            for (int i = 0; i < groupTween.Count; i++)
                groupTween[i].PlayForward();       
        }
        else
        {
            hideTimer.Cancel();
            index = 0;
            goal.alpha = 0;
            group.alpha = 0;
            DriftWordEffect.instance.SetActive(false);
        }
        // Only one polling task exists at a time; Hide clears the reference so the next enable
        // starts a fresh one.
        if (updateTask == null)
            updateTask = new Task(Update());
    }

    public void ResetDriftStatus()
    {
        index = 0;
        if (goal != null)
        {
            goal.alpha = 0;
        }
        if (group != null)
        {           
            group.alpha = 0;
        }
        DriftWordEffect.instance.SetActive(false);
    }

    
    IEnumerator Update()
    { 
        while (true)
        {
            // While Fly.isInFly is true the display is cleared every frame instead of updated.
            if(!Fly.isInFly)
            {
            distance = PlayerDrift.DriftDistanceNow;
            if (distance > 0)
            {
                lbNow.text = string.Format("漂移{0}米", distance);
                group.alpha = 1;
            }

            // At most one goal is passed per frame: with goals at 100 and 200 meters and the
            // distance jumping to 250, the first shows now and the second on the next frame.
            if (index < goals.Length && distance > goals[index].meters)
            {
                goal.alpha = 1;
                DriftWordEffect.instance.SetActive(true);
                goal.spriteName = goals[index].goal;
                goal.MakePixelPerfect();                 
                for (int i = 0; i < goalTween.generatedTweeners.Count; i++)
                    goalTween.generatedTweeners[i].Restart();

                index++;
            }
            }
            else
            {
                ResetDriftStatus();
                lbNow.text = string.Empty;
            }
            yield return new WaitForEndOfFrame();
        }
             
    }

    public void OnDisable()
    {
        // An already pending hide is left alone, so repeated disables don't stack timers.
        if(!hideTimer.Active)
        vp_Timer.In(hideDelay, Hide, hideTimer);
    }

    void Hide()
    {
        index = 0;
        DriftWordEffect.instance.SetActive(false);
        goal.alpha = 0;
        group.alpha = 0;
        updateTask.Stop();
        updateTask = null;
        for (int i = 0; i < groupTween.Count; i++)
            groupTween[i].PlayBackwards();
    }

    public void Destroy()
    {
        group.cachedGameObject.SetActive(false);
    }
}
