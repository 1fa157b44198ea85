/*
 * A health bar whose write-only properties set the full value and redraw the foreground width from
 * hp through logicToPx, using the width captured at Load.
 */
using UnityEngine;

public class UIPlayerHPBar : PropertyBar
{
    public int setHP
    {
        set {
            UpdateBar(value);
        }
    }

    public int setFullHp
    {
       set {
           full = value; }
    }

    public override void Load()
    {
        base.Load();
        pxLength = foreground.width;
    }

    void UpdateBar(int hp)
    {
        foreground.width =  logicToPx(hp);
    }
}
