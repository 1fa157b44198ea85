/*
 * Shows a car description in the info label after passing it through MulLan.GetText.
 */
using UnityEngine;

public class UICarIntro : UIBase
{
    public UISprite girl;
    public UILabel info;

    public void Show(string description)
    {
        info.text = MulLan.GetText(description);
    }
}
