/*
 * Countdown bar built on LifeBar that also shows whole seconds in lbCD; the label is rewritten
 * only when the floored value of cur times full changes, so cur 0.75 with full 10 shows 7, and it
 * is cleared when the bar is disabled.
 */
using UnityEngine;

public class TimeBar : LifeBar
{
    public UILabel lbCD;
    int secs;
    public override void Begin(float full, float initAmount = 1)
    {
        base.Begin(full,initAmount);
        secs =(int) full;
    }

    public override void Update()
    {
        base.Update();
    }

    protected override void Die()
    {
        base.Die();
    }

    public override  void TakeDamage(float value)
    {
        base.TakeDamage(value);
        int newSecs = Mathf.FloorToInt(cur * full);
        if (newSecs != secs)
        {
            secs = newSecs;
            lbCD.text = secs.ToString();
        }
    }

    void OnDisable()
    {
        lbCD.text = string.Empty;
    }
}
