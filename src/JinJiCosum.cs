/*
 * Store item that buys on click instead of showing details, and shows its count through
 * UIGlobal.ToWan.
 */
using UnityEngine;

public class JinJiCosum : UIStoreItem {
    public UILabel lbCount;

    public override void Load(Img img, StoreItem item)
    {
        base.Load(img, item);
        EventDelegate.Remove(button.onClick, ClickShowDetail);
        EventDelegate.Add(button.onClick, ClickBuy);

        lbCount.text = UIGlobal.ToWan(item.Count);
    }
}
