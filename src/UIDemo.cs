/*
 * Bare UI screen that only logs a message when shown.
 */
using UnityEngine;

public class UIDemo : UIBase
{

    public UISprite oneSprite;

    public UISprite twoSprite;

    void Update()
    {

    }

    public override void OnShow()
    {
        Debug.Log("on show..........");
    }


}
