/*
 * Shows the car before and after a refit by raising stars on the given data in place between the
 * two displays, and lists the bonus rows. When disabled, it raises the mini-board refresh event
 * and destroys itself.
 */
using UnityEngine;

public class UIGaizaoSuccessPopup : UIPopup
{
    public PairPropertyPresent present;

    public CarBasic beforeIntro, afterIntro;
    public override void OnLoad()
    {
        base.OnLoad();
    }
    public void Show(CarCommonData cur, ShuXing[] datas)
    {
        beforeIntro.Show(cur);
        cur.stars++;
        afterIntro.Show(cur);
        present.Show(datas);
        OnPopIn();
    }

    void OnDisable()
    {
        EventManager.TriggerEvent(EventKey.RefleshMiniBoard, false);
        Destroy();
    }
}
