/*
 * Shop row for one prop. Load fills the description, icon and cost from the Prop, and wires the
 * buy button to the supplied callback. It also wires the auto-use toggle to autoUsing, which
 * reports the prop ID and toggle to listeners. Reflesh shows the owned count capped at Max.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class PropProduct : MonoBehaviour
{
    public int id { get; private set; }
    const int Max = 99;
    public UILabel lbOwns;
    public Cost cost;
    public UIToggle toggle;
    public event Action<int, UIToggle> autoUsing;
    public void Load(Prop p, bool isAutoUse, Action<PropProduct> buy)
    {
        id = p.ID;
        var tf = transform.GetChild(0);
        UILabel lbDes = UIGlobal.GetChildWidget<UILabel>(tf, "Des");
        lbDes.text = p.Description;
        UISprite icon = UIGlobal.GetChildWidget<UISprite>(tf, "Icon/Content");
        icon.spriteName = CsvTable<Img>.GetRow(p.ImgID).Name;
        cost.Show((MoneyType)p.CostType, p.Cost, true);
        UIButton btn = tf.FindChild("BtnBuy").GetComponent<UIButton>();
        // Handlers are added, not replaced, on every Load call.
        EventDelegate.Add(btn.onClick, () =>
        {
            buy(this);
        });
        toggle.value = isAutoUse;
        EventDelegate.Add(toggle.onChange, OnToggleAuto);
    }
    public void OnToggleAuto()
    {
        if (autoUsing != null)
        {
            autoUsing(id, toggle);
        }
    }
    public void Reflesh(int ownCount)
    {
        // For example, 150 owned shows as 99.
        if (ownCount > Max)
        {
            ownCount = Max;
        }
        lbOwns.text = string.Format("{0}", ownCount);
    }
}
