/*
 * Shows a prop icon and an "x"-count label for an opened chest. The Icon and Count child widgets
 * are looked up once, on the first Set, and cached. Set also makes the object visible.
 */
using UnityEngine;

public class UIChestBonus : MonoBehaviour 
{
    UISprite icon;
    UILabel countLabel;

    bool isCached;
	public void Set( string propImg, int count)
	{
        if (!isCached)
        {
            isCached = true;
            icon = UIGlobal.GetChildWidget<UISprite>(transform, "Icon");
            countLabel = UIGlobal.GetChildWidget<UILabel>(transform, "Count");
        }
        countLabel.text = "x" + count;
        icon.spriteName = propImg;
        SetVisible(true);

    }

    public void SetVisible(bool value)
    {
        gameObject.SetActive(value);
    }
}
