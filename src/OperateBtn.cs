/*
 * Wraps a button object and forwards its press changes through framePress, reporting each press
 * and each release once.
 */
using System;
using UnityEngine;

/// <summary>
/// 提供帧操作的通用笔记，初始化在此类中进行，是包含一个按钮对象的抽象
/// </summary>
public class OperateBtn
{
    /// <summary>
    /// 绑定的按钮的名称
    /// </summary>
    public string name { get; private set; }

    private float startUp;

    private bool isPressed;

    public Action<bool> framePress;

    public OperateBtn(GameObject btn) : this(btn, 0.5f) { }

    public OperateBtn(GameObject btn, float startUpTime)
    {
        name = btn.name;
        // The handler is attached to the object's UIEventListener in the constructor and is not
        // removed here.
        UIEventListener.Get(btn).onPress += OnPress;
        startUp = startUpTime;
    }

    private void OnPress(GameObject btn, bool value)
    {
        Debug.Log("pressed: " + btn.name);
        // A repeated press while held, or a release while up, is dropped, so framePress alternates
        // between true and false.
        if(!isPressed)
        {
            if(value)
            {
                isPressed = value;
                if(framePress != null)
                {
                    framePress(value);
                }
            }
        }
        else
        {
            if(!value)
            {
                isPressed = value;
                if (framePress != null)
                {
                    framePress(value);
                }
            }
        }
    }
}
