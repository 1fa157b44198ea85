/*
 * Displays one store entry's icon, optional mark, name and price, and reports clicks using the
 * item's ID.
 */
using System;
using UnityEngine;


public class UIStoreItem : MonoBehaviour
{
	public UISprite markImg;
	public UISprite img;
	public UILabel nameLabel;
	public Cost cost;
	public UIButton button;		// 按钮
	private int id;

	public event Action<int> buy;

	public virtual void Load(Img img, StoreItem item)
	{
		id = item.ID;
		// The mark sprite is shown only when MarkImgID is positive.
		bool mark = item.MarkImgID > 0;
        if (mark)
		{
			string markImgName = CsvTable<Img>.GetRow(item.MarkImgID).Name;
			markImg.spriteName = markImgName;
		}
		markImg.cachedGameObject.SetActive(mark);

		this.img.spriteName = img.Name;

		UIAtlas atlas = UIGlobal.GetAltas(img.Altas);
		// If the atlas is not found, the sprite keeps its current atlas.
		if (atlas != null)
		{
			this.img.atlas = atlas;
		}

		nameLabel.text = MulLan.GetText(item.Name);
		cost.Show((MoneyType)item.CostType, (int)item.Cost, true);
		EventDelegate.Add(button.onClick, ClickShowDetail);
	}

	public void ClickShowDetail()
	{
        BagContentViewManager.showBagItems(id, string.Empty, -1);
	}

	public void ClickBuy()
	{
		// Without subscribers, a buy click does nothing.
		if (buy != null)
		{
			buy(id);
		}
	}
}
