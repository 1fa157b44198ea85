using UnityEngine;

public class UIEvnoNia : UIPopup
{
    private static EventDelegate.Callback kz;
    public override void OnLoad()
    {
        base.OnLoad();
        // Closing this popup opens the EvnoNiaContent info popup.
        EventDelegate.Add(closeBtn.onClick, () =>
        {
            InfoPopControl.instance.Pop(InfoPopType.EvnoNiaContent);
        });
    }
}
