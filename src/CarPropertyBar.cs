/*
 * Shows a current/max pair on a PropertyBar. The labels show both numbers, the foreground is sized
 * from cur and the hint from max, and the hint is hidden once cur reaches max. Load must run
 * first, because it finds the "Max" and "Cur" labels.
 */
using UnityEngine;

public class CarPropertyBar : PropertyBar
{
    private UILabel maxLabel;

    private UILabel curLabel;

    public override void Load()
    {
        base.Load();
        this.maxLabel = base.transform.Find("Max").GetComponent<UILabel>();
        this.curLabel = base.transform.Find("Cur").GetComponent<UILabel>();
    }

    public void UpdateProgress(int cur, int max)
    {
        this.isMax = (cur >= max);
        this.maxLabel.text = max.ToString();
        this.curLabel.text = cur.ToString();
        this.foreground.width = base.logicToPx(cur);
        if (!this.isMax)
        {
            this.hint.width = base.logicToPx(max);
        }
        base.SetHintVisible(!this.isMax);
    }
}
