/*
 * Score goal display for the endless race. OnLoad resets the shown score to 0 and starts a timer,
 * and RefleshScore writes a new total straight to the label. OnDisable stops the easing loop and
 * any scoreUpdate task.
 */
using UnityEngine;
using System.Collections;

public class ScoreGoalLayout : RaceGoalBase
{
    int target;
    int cur;
    Task scoreUpdate;
    bool enable = true;
    public override void OnLoad(string title, GKObject gk)
    {
        base.OnLoad(title, gk);
        cur = 0;
        curLabel.text = cur.ToString();
        timing.Load(RaceTimeType.Timer, 0);
        enable = true;
    }
    public void RefleshScore(int total)
    {
        target = total;
        curLabel.text = target.ToString();
    }
    IEnumerator UpdateScore()
    {
        while (enable)
        {
            // Eases cur toward target by deltaTime*2 of the gap; cur 0, target 1000 and deltaTime
            // 0.02 give 40, with the int cast truncating.
            cur = (int)Mathf.Lerp(cur, target, Time.deltaTime * 2);
            curLabel.text = cur.ToString();
            yield return new WaitForSeconds(0.02f);
        }
    }
    void OnDisable()
    {
        enable = false;
        if (scoreUpdate != null)
        {
            scoreUpdate.Stop();
            scoreUpdate = null;
        }
    }
}
