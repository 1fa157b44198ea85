/*
 * Base for popup UIs. OnLoad collects every child UIPanel, inactive ones included, and keeps the
 * first as panel. OnPopIn and OnPopOut push and pull the popup through PopupControl, and Destroy
 * removes it by its runtime type name.
 */
using UnityEngine;

public class PopupBase : UIBase
{
    protected UIPanel panel;
	[HideInInspector]
	public UIPanel[] panels;

	public override void OnLoad()
	{
		base.OnLoad();
		panels = gameObject.GetComponentsInChildren<UIPanel>(true);
		if (panels != null) panel = panels[0];
	}

	/// <summary>
	/// 隐藏界面的重载方法
	/// </summary>
	public override void OnHide()
	{
		base.OnHide();
	}

	public void OnPopIn(int setV = -100000)
	{
		PopupControl.instance.PopIn(this, setV, false);
	}

    /// <summary>
    /// 销毁UI弹窗
    /// </summary>
    public void Destroy()
	{
		UIManager.DestroyUI(this.GetType().Name);
	}

	/// <summary>
	/// 弹出弹窗
	/// </summary>
	public void OnPopOut()
	{
		PopupControl.instance.PopOut(this);
	}

	public virtual void LoseFocus(bool value) { }
}
