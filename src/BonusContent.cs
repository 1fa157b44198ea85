/*
 * Shows a bonus entry: on first use it finds its own sprite and its first child's label, then sets
 * the sprite, the atlas if it differs, and the caption (name plus message).
 */
using Holoville.HOTween;
using UnityEngine;

public class BonusContent : MonoBehaviour
{
	[HideInInspector]
	public UISprite img;
	[HideInInspector]
	public UILabel description;
	bool isCached = false;

	/// <summary>
	/// The message is "x" plus the count, so name "Gold" with count 5 reads "Goldx5".
	/// </summary>
	public void Set(Img imgData, string name, int count)
	{
		Set(imgData, name, string.Format("x{0}",count));
	}

	public virtual void Set(Img imgData, string name, string msg)
	{
		if (!isCached)
		{
			isCached = true;
			var trans = transform;
			img = trans.GetComponent<UISprite>();
			description = trans.GetChild(0).GetComponent<UILabel>();
		}

		string txt = name + msg;
		img.spriteName = imgData.Name;
		UIAtlas altas = UIGlobal.GetAltas(imgData.Altas);
		if (altas != null && img.atlas != altas)
		{
			img.atlas = altas;
		}
		description.text = txt;
		img.MakePixelPerfect();
	}
}
