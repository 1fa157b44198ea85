/*
 * Run-up offer popup: Yes is ignored unless UnlimitGlobal marks the run-up as the player's own,
 * and otherwise closes and uses the die item; No advances ItemManager's die-item index and shows
 * the next item unless IsDieSprint is set.
 */
using UnityEngine;

public class UIRunup : UIIconChoice
{

    public override  void OnYes()
    {
        if (!UnlimitGlobal.instance.isSelfRunup)
            return;

        base.OnYes();
        ItemManager.Instance.UseDieItem();
    }

    public void OnPopUp(RunupInfo info)
    {
        int carID = info.data.car.id;
        string icon = CarGlobal.imgSearch.Get(carID);

        string msg = string.Format("战斗力不足0.5的喳喳，让我{0}来帮助你！", info.data.racerName);

        OnPopIn(icon, msg, 0.7f);
    }

    public override void OnNo()
    {
        base.OnNo();

        ItemManager.Instance.DieItemInex += 1;
        if (ItemManager.Instance.IsDieSprint)
            return;

        ItemManager.Instance.ShowDieItem();
    }
}
