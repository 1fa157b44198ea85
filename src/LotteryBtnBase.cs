/*
 * Shared state for lottery buttons. Init shows the fee and hooks OnDraw to the click, subclasses
 * override OnDraw, and ResetDraw re-enables the button.
 */
using UnityEngine;
using System;

[Serializable]
public class LotteryBtnBase
{
	[HideInInspector]
	public LotteryKind kind;
	
	public UIButton btn;
	public Cost cost;
    public Action<LotteryBtnBase> beginDraw;

	public virtual void Init(Fee fee)
	{
		cost.Show(fee);
		EventDelegate.Add(btn.onClick, OnDraw);
	}

	protected virtual void OnDraw()
	{
	}

    public virtual void ResetDraw()
    {
        btn.isEnabled = true;
    }

}
