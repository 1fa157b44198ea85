/*
 * One currency entry in the exchange list. Load fills the sprite, name and price from a StoreItem,
 * keeps that item, and wires the buy button to open the single-item popup for its ID.
 */
using UnityEngine;
using System;


public class ExchangeItem : MonoBehaviour {

	public event Action<int> buy;

	public UISprite img;
	public UILabel lbCount;
	public UILabel lbSaleOff;
	public Cost cost;

	public UIButton btnBuy;

	public StoreItem data { get; private set; }

	/// <summary>
	/// Reads through data, so it is valid only after Load has run.
	/// </summary>
	public int id
	{
		get
		{
			return data.ID;
		}
	}

	public void Load(string imgName, StoreItem item)
	{
		img.spriteName = imgName;
		img.MakePixelPerfect();

		lbCount.text = MulLan.GetText(item.Name);

		cost.Show((MoneyType)item.CostType, (int)item.Cost, true);

		data = item;

		EventDelegate.Add(btnBuy.onClick, OnClicked);
	}

	void OnClicked()
	{
		UIManager.GetUI<UISinglePopupDetail>().Show(id);
	}
}
