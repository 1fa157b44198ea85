/*
 * Popup whose close button runs OnPopOut and then the optional closed callback; closeBtn must be
 * set before OnLoad.
 */
using UnityEngine;

public class UIPopup : PopupBase
{
    public UIButton closeBtn;

    public override void OnLoad()
    {
        base.OnLoad();
        EventDelegate.Add(closeBtn.onClick, () => { OnPopOut(); if (closed != null) closed(); });
    }

    public System.Action closed;

    protected static void Congratulations()
    {
    }
}
