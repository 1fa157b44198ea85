/*
 * Base for buff buttons: the click runs the subclass's UseBuff, Show sets the pixel-perfect icon
 * and the buff id, and OnDisable removes every click handler.
 */
using UnityEngine;

public abstract class BuffBtnBase
{
	public int buffID { get; private set; }
	protected UISprite icon;

	public UIButton btn;

	public BuffBtnBase(UIButton btn, UISprite icon)
	{
		this.icon = icon;
		this.btn = btn;
		EventDelegate.Add(btn.onClick, UseBuff);
	}
	
	public virtual void Show(string imgName, int buffID)
	{
		icon.spriteName = imgName;
		icon.MakePixelPerfect();
		this.buffID = buffID;
	}

	public virtual void OnDisable()
	{
		btn.onClick.Clear();
	}

	public virtual void Pause(bool value)
	{}

	protected abstract void UseBuff();
}
