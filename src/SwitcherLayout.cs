/*
 * Caches a CarSwitch layout. The first Set computes the positions from the two relative widgets
 * and viewY through FirstSetLayout and stores them. Every later Set replays the stored array
 * through DirectSetLayout without recomputing it.
 */
using UnityEngine;


/// <summary>
/// 倒三角布局
/// </summary>
[System.Serializable]
public class SwitcherLayout
{
    public UIWidget relative_L; //刷新后绑定
    public UIWidget relative_R;

    bool isRecorded;
    Vector3[] layout;
    // viewport
    public float viewY = 0.2f;

    public void Set(CarSwitch switcher)
    {
        if (!isRecorded)
        {
            isRecorded = true;
            layout = switcher.FirstSetLayout(relative_L, relative_R, viewY);
        }
        else
        {
            switcher.DirectSetLayout(layout);
        }
    } 
}
