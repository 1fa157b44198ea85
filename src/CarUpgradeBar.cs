/*
 * Draws a bar whose foreground is sized from cur and whose hint is sized from next, with full set
 * to max so widths scale against max. When cur reaches next, the label shows only cur and the hint
 * is hidden. Load must run first, because it finds the "ValueChange" label.
 */
using UnityEngine;

public class CarUpgradeBar : PropertyBar
{
    private const string upgradeFormat = "{0}[00ff00]→{1}";
    private UILabel valueLabel;
    public int cur { get; private set; }
    public override void Load()
    {
        base.Load();
        this.valueLabel = base.transform.FindChild("ValueChange").GetComponent<UILabel>();
    }

    public void UpdateProgress(int cur, int next, int max)
    {
        this.full = max;
        this.cur = cur;
        // For example, with full 100, pxLength 200, cur 30 and next 50, the foreground is 60 px
        // and the hint is 100 px.
        this.foreground.width = base.logicToPx(cur);
        this.isMax = (cur >= next);
        if (!this.isMax)
        {
            this.valueLabel.text = string.Format("{0}[00ff00]→{1}", cur, next);
            this.hint.width = base.logicToPx(next);
        }
        else
        {
            this.foreground.width = base.logicToPx(cur);
            this.valueLabel.text = cur.ToString();
        }
        // isMax is passed on, and SetVisible inverts it, so the hint shows only while an upgrade
        // remains.
        this.SetVisible(this.isMax);
    }

    private void SetVisible(bool max)
    {
        base.SetHintVisible(!max);
    }
}
