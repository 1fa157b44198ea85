/*
 * Rush popup whose icon is switched by ForBegin and ForDead; Yes closes it and uses the die item
 * when the player is dead, or item 1001 otherwise, and No, only while dead, moves to and shows the
 * next die item.
 */
using UnityEngine;

public class UIRush : UIIconChoice
{
    private static string Begin = "ChongCi";
    private static string End = "ChongCiSiWang";

    public override  void OnYes()
    {
        base.OnYes();
        if (ItemManager.Instance.IsDie)
        {
            ItemManager.Instance.UseDieItem();
        }
        else
        {
            ItemManager.Instance.UseItem(1001);
        }
    }


    public override void OnNo()
    {
        base.OnNo();
        if (ItemManager.Instance.IsDie)
        {
            ItemManager.Instance.DieItemInex += 1;
            ItemManager.Instance.ShowDieItem();
        }
    }


    public void ForBegin()
    {
        img.spriteName = Begin;
    }

    public void ForDead()
    {
        img.spriteName = End;
    }
}
