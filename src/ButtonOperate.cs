/*
 * Two-button steering input: pressing a side sends that MoveType with true through onPressed, and
 * releasing sends false. While one side is held, the opposite button swaps its direction arrow for
 * the drift hint; on release both buttons show the arrow again. OpBtnStatus holds the pair of
 * objects a button toggles between.
 */
using System;
using UnityEngine;

[Serializable]
public class OpBtnStatus
{
    public GameObject direction;
    public GameObject shift;

    /// <summary>
    /// true shows shift and hides direction; false does the reverse.
    /// </summary>
    public void OnHintDrift(bool value)
    {
        shift.SetActive(value);
        direction.SetActive(!value);
    }
}

public class ButtonOperate : OperateStyle
{
    private const string Normal = "JianTou";
    private const string Shift = "PiaoYiYou";
    public GameObject btnLeft;
    public GameObject btnRight;

    public OpBtnStatus left;
    public OpBtnStatus right;

    protected override void Awake()
    {
        OperateBtn leftBtn = new OperateBtn(btnLeft);
        OperateBtn rightBtn = new OperateBtn(btnRight);
        leftBtn.framePress += OnLeftBtnPressed;
        rightBtn.framePress += OnRightBtnPressed;
    }

    private void OnRightBtnPressed(bool value)
    {
        onPressed(MoveType.Right, value);
        OnWillShift(value);
    }
    
    private void OnWillShift(bool value)
    {
        if (value)
        {
            right.OnHintDrift(false);
            left.OnHintDrift(true);
        }else
        {
            left.OnHintDrift(false);
            right.OnHintDrift(false);
        }

        
    }

    private void OnLeftBtnPressed(bool value)
    {
        onPressed(MoveType.Left, value);
        if (value)
        {
            right.OnHintDrift(true);
            left.OnHintDrift(false);
        }else
        {
            left.OnHintDrift(false);
            right.OnHintDrift(false);
        }
    }
}
