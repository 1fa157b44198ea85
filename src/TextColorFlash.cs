/*
 * Flashes a set of labels between the first label's colour and a target colour when Update is
 * called each frame after Play. t moves back and forth between 0 and 1 by raw frame time, and the
 * tween maps it to a blend factor. Stop resets t and restores the starting colour.
 */
using Holoville.HOTween;
using UnityEngine;


/// <summary>
/// 文字闪烁
/// </summary>
public class TextColorFlash
{
    UILabel[] lbs;

    TweenVar anim;
    /// <summary>
    /// 归一化时间
    /// </summary>
    private float t;

    private Color src, des;

    /// <summary>
    /// 往返方向
    /// </summary>
    private int dir;

    /// <summary>
    /// 闪烁
    /// </summary>
    /// <param name="labels">需要改变文字颜色的文本</param>
    /// <param name="flashCycle">文本颜色的变化周期</param>
    /// <param name="targetColor">目标颜色</param>
    public TextColorFlash(UILabel[] labels, float flashCycle, Color targetColor)
    {
        // The cycle is kept at 0.1 or more.
        flashCycle = Mathf.Clamp(flashCycle, 0.1f, flashCycle);
        des = targetColor;
        anim = new TweenVar(0, 1, flashCycle / 2);
        anim.easeType = EaseType.EaseInOutSine;
        enabled = false;
        lbs = labels;
        src = lbs[0].color;
    }

    public EaseType ease 
    {
        set { anim.easeType = value; }
    }

    public bool enabled { get; private set; }

    public void Update()
    {
        if(enabled)
        {
            t += dir * Time.deltaTime;
            // t reverses only after passing an end, so it can overshoot slightly; since it steps
            // by raw deltaTime, each leg lasts about one second.
            if(t >= 1 && dir > 0) { dir = -1; }
            if(t <= 0 && dir < 0) { dir = 1; }
            var f = anim.Update(t);
            var col = Color.Lerp(src, des, f);
            for (int i = 0; i < lbs.Length; i++)
            {
                lbs[i].color = col;
            }
        }
    }

    public void Play()
    {
        if (dir == 0) { dir = 1; }
        enabled = true;
    }

    public void Stop()
    {
        enabled = false;
        //回到原位
        t = 0;
        dir = 1;
        for (int i = 0; i < lbs.Length; i++)
        {
            lbs[i].color = src;
        }
    }
}
