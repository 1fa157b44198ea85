/*
 * Applies a localized string, found by integer key, to the NGUI widget on the same object.
 * MIVIVEXLocalization broadcasts OnLocalize after a language change. OnLocalize then fetches the
 * text and passes it to the value setter, which writes it as label text, as input placeholder text
 * or as a sprite name.
 */
using UnityEngine;

[AddComponentMenu("NGUI/HYNUI/Localize"), RequireComponent(typeof(UIWidget))]
internal class HYNUIlocalize : MonoBehaviour
{
    /// <summary>
    /// 键
    /// </summary>
    public int key;

    private bool mStarted;


	//语言
    public string value
    {
        set
        {
            // A null or empty lookup leaves the widget unchanged.
            if (!string.IsNullOrEmpty(value))
            {
                UIWidget component = base.GetComponent<UIWidget>();
                UILabel label = component as UILabel;
                UISprite sprite = component as UISprite;
                if (label != null)
                {
                    //本地IDlist

                    UIInput compo = NGUITools.FindInParents<UIInput>(label.gameObject);
                    // When the label belongs to a UIInput, the string becomes that input's default
                    // text, so text the player has typed is not overwritten.
                    if ((compo != null) && (compo.label == label))
                    {
                        compo.defaultText = value;
                    }
                    else
                    {
                        label.text = value;
                    }
                }
                else if (sprite != null)
                {
                    //本地ID
                    sprite.spriteName = value;
                    // For sprites the value is a sprite name, and the sprite is resized to the
                    // pixel size of that sprite.
                    sprite.MakePixelPerfect();
                }
            }
        }
    }

    private void Start()
    {
        this.mStarted = true;
    }

    private void OnLocalize()
    {
        this.value = MIVIVEXLocalization.Get(this.key);
    }
}
