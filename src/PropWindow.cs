/*
 * Builds the prop shop list. Load creates one PropProduct per ID under the grid, routes buying to
 * Buy and toggle changes to Product_autoUsing, then repositions the grid. Buy and Reflesh update
 * owned counts from the pack save. Load must run before the other methods, since it sets products,
 * pack and table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PropWindow
{
    public const int RunupProp = 1006;
    public UIGrid grid;
    public GameObject prefab;
    BetterList<PropProduct> products;
    PackData pack;
    Dictionary<int, Prop> table;

    public void Load(int[] ids)
    {
        products = new BetterList<PropProduct>();
        table = CsvTable<Prop>.GetTable();
        var panel = grid.gameObject;
        pack = Save.GetPackData();
        string used = string.Empty;
        foreach (int id in ids)
        {
            var obj = NGUITools.AddChild(panel, prefab);
            var product = obj.GetComponent<PropProduct>();
            // Each ID must exist both in the pack and in the Prop table.
            bool autoUse = pack.GetProp(id).isAutoUsing;
            product.Load(table[id], autoUse, Buy);
            product.autoUsing += Product_autoUsing;
            products.Add(product);
        }
        grid.Reposition();
    }

    void Product_autoUsing(int id, UIToggle toggle)
    {
        // Turning on auto-use for the run-up prop is refused while the car data's jieLi is 0 or
        // less; the toggle is switched back and a notice is shown.
        if (toggle.value && id == RunupProp && Save.GetCarData().jieLi <= 0)
        {
            toggle.value = false;
            UINotify.Show("没有勾选合适的接力赛车！");
            return;
        }
        // This writes through CommonProps by string key, so the ID must already be present there.
        pack.CommonProps[id.ToString()].isAutoUsing = toggle.value;
    }
    public void Buy(PropProduct  product)
    {
        int id = product.id;
        var prop = table[id];
        // The count label changes only when BuyProp reports success.
        bool b = pack.BuyProp(id, prop.Unit, product.cost);
        if (b)
        {
            product.Reflesh(pack.GetProp(id).count);
        }
    }
    public void Reflesh()
    {
        for (int i = 0; i < products.size;i++ )
        {
            int count = pack.GetProp(products[i].id).count;
            products[i].Reflesh(count);
        }
    }
}
