/*
 * Slides an icon across a rectangle and widens a bar behind it in step with a factor clamped to
 * 0..1.
 */
using UnityEngine;

/// <summary>
/// 通用的计算icon在矩形框中的移动，思想就是渐变
/// </summary>
[System.Serializable]
public class IconMoveInRect
{
    public UIWidget rect;

    public UIWidget icon;

    public UIWidget bar;

    /// <summary>
    /// Bar的全宽度
    /// </summary>
    private int barFull;

    private Transform iconTrans;

    /// <summary>
    /// 用来渐变的起始位置
    /// </summary>
    private Vector3 start;

    /// <summary>
    /// icon运动的整个距离
    /// </summary>
    private float distance;

    public void Init()
    {
        iconTrans = icon.transform;
        rect.pivot = icon.pivot = UIWidget.Pivot.BottomLeft;
        start = rect.transform.localPosition;
        start.y = iconTrans.localPosition.y;
        distance = rect.width - icon.width;
        barFull = bar.width - icon.width;
    }

    public void Update(float factor)
    {
        factor = Mathf.Clamp01(factor);
        // Example: rect 300, icon 20 and bar 200 give distance 280 and barFull 180; factor 0.5
        // moves the icon 140 right and sets the bar width to 110.
        iconTrans.localPosition = start + factor * distance * Vector3.right;
        bar.width = icon.width + (int)(barFull * factor);
    }
}
