/*
 * Switches a tab button between a pressed look and a normal look. Each state sets the background
 * sprite name and the label colour. Both states also reset the background to the same 258 by 64
 * size.
 */
using UnityEngine;

public class ButtonChange : MonoBehaviour {

	public string buttonBgNormal;
	public string buttonBgPress;

	public UISprite buttonBg;
	public UILabel buttonName;
	public UISprite buttonIcon;

	/// <summary>
	/// Unity Color takes channels from 0 to 1, so 0–255 values are divided by 255.
	/// </summary>
	private Color btnNameNorColor = new Color(114/255f, 172/255f, 206/255f);
	private Color btnNamePressColor = new Color(255f/255, 255f/255, 255f/255);
	// Use this for initialization
	void Start () 
	{	
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}

	public void SetPress(){
		buttonBg.spriteName = buttonBgPress;
		buttonName.color = btnNamePressColor;
		buttonBg.height = 64;
		buttonBg.width = 258;
	}

	public void SetDefault(){
		buttonBg.spriteName = buttonBgNormal;
		buttonName.color = btnNameNorColor;
		buttonBg.height = 64;
		buttonBg.width = 258;
	}
}
