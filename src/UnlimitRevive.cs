/*
 * Revive popup for the endless race with the UICDChoice countdown: Show sets the price and pops it
 * in, Yes revives and closes only if the pack data reports the cost paid, and No advances the
 * die-item index and shows the next item unless IsDieSprint is set.
 */
using UnityEngine;

public class UnlimitRevive : UICDChoice
{
    public override  void OnNo()
    {
        base.OnNo();

        ItemManager.Instance.DieItemInex += 1;
        if (ItemManager.Instance.IsDieSprint)
            return;

        ItemManager.Instance.ShowDieItem();
    }

    public override  void OnYes()
    {
        bool paid;
        Save.GetPackData().Cost(cost.type, cost.count, out paid, true);
        if (paid)
        {
            Main.LostCurrentAndCoin("无尽赛复活", cost.type, cost.count);
            ItemManager.Instance.UseDieItem();
            OnPopOut();
        }
    }

    public Cost cost;
    public void Show(MoneyType pt, int price)
    {
        cost.Show(pt,price,true);
        OnPopIn(-100000);
    }


    public override void LoseFocus(bool value)
    {
        base.LoseFocus(value);
    }
}
