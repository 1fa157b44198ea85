/*
 * Base store view that spawns pooled item rows into a grid and handles buying them. A purchase
 * sets a static flag shared by every store, then pays either through the Android SDK for real
 * money or by deducting in-game currency. Both paths end in OnPurchased, which grants the goods on
 * success, notifies dealSuccess and clears the flag. Non-consumable items bought while the view is
 * hidden are queued and removed on the next enable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class UIStoreBase : MonoBehaviour
{
	public const int WayStore = 1;
	public const int WayActivity = 2;
	private const int CoinProp = 1002000;
	private const int DiamondProp = 1002001;
	public GameObject itemPrefab;
	public UIGrid grid;
	private UISinglePopup singlePopup;
	private UIBagPopup bagPopup;
	private StoreItem item;
	private BetterList<int> delayRemoves;
	private static bool isPurchasing;
	public Action<bool, int, int> dealSuccess;

	public StoreItem getCurItem()
	{
		return item;
	}

	public static bool inPurchase
	{
		get { return isPurchasing; }
	}

	public virtual void OnLoad()
	{
		LoadItems();
		singlePopup = UIManager.GetUI<UISinglePopup>();
		bagPopup = UIManager.GetUI<UIBagPopup>();
	}

	public virtual void LoadItems() { }

	protected virtual void OnEnable() 
	{
		if (delayRemoves != null && delayRemoves.size > 0)
		{
			for (int i = 0; i < delayRemoves.size; i++)
			{
				RemoveDirect(delayRemoves[i]);
			}
			delayRemoves.Clear();
			grid.repositionNow = true;
		}
	}

	protected virtual void OnDisable() { }

	public void Load(List<StoreItem> items)
	{
		Transform gridTrans = grid.transform;

		StoreItem item;
		var pool = PoolManager.Pools["Pool"];
		var itemTrans = itemPrefab.transform;
		for (int i = 0; i < items.Count; i++)
		{
			item = items[i];
			var loadGO = pool.Spawn(itemTrans);
			UIGlobal.AddChild(loadGO, gridTrans);
			// Rows are named by item ID so RemoveDirect can find them by name.
			loadGO.name = item.ID.ToString();
			UIStoreItem script = loadGO.GetComponent<UIStoreItem>();
			Img img = CsvTable<Img>.GetRow(item.ImgID);
			script.Load(img, item);
			script.buy += Item_buy;
		}
		grid.repositionNow = true;
	}

	public void Item_buy(int id, bool isPause, int way = WayStore)
	{
		// While a purchase from any store instance is in progress, further buys do nothing until
		// OnPurchased clears the flag.
		if (isPurchasing)
			return;

		isPurchasing = true;
		item = CsvTable<StoreItem>.GetRow(id);

		MoneyType type = (MoneyType)item.CostType;
		switch (type)
		{
			case MoneyType.RMB:
				BillingCode billRow = CsvTable<BillingCode>.GetRow(item.BillID);
				if (billRow != null)
				{
					string billingCode = billRow.CODE;
					AndroidSDK.TryPay(isPause, OnPurchased, billingCode, way);
				}
				break;
			case MoneyType.Coin:
			case MoneyType.Diamond:
            case MoneyType.honorCoin:
                PackData pack = Save.GetPackData();
                bool isDeduced;
                // isDeduced is passed on as the purchase's success flag.
                pack.Cost(type, (int)item.Cost, out isDeduced);
                // The args match the payment callback's shape: OnPurchased reads the way from
                // index 1.
                object[] args = { string.Empty, way };
                OnPurchased(isDeduced, args);
				break;
		}
	}

	public void Item_buy(int id)
	{
		// Clicks from item rows use pause and the default store way.
		Item_buy(id, true);
		AudioManager.Instance.PlayAudio(203, -1f);
	}

	private void RemoveDirect(int itemID)
	{
		string itemName = itemID.ToString();
		GameObject itemGo = grid.transform.Find(itemName).gameObject;
		if(itemGo != null)
		{
			itemGo.SetActive(false);
		}
		grid.repositionNow = true;
	}

	private void PurchaseSuccess()
	{
		int ID = item.ID;
		if (item.IsNonCosum)
		{
			var store = Save.GetStoreData();
			store.Save(ID);

			// While the view is hidden, the ID is queued and removed in OnEnable instead.
			if (gameObject.activeInHierarchy)
			{
				RemoveDirect(ID);
			}
			else
			{
				if (delayRemoves == null)
				{
					delayRemoves = new BetterList<int>();
				}
				delayRemoves.Add(ID);
			}
		}

		PropType type = (PropType)item.CosumType;
		int contentID = item.ContentID;
		int count = item.Count;

		bool isMoney = type == PropType.Diamond || type == PropType.Coin;
		if (isMoney)
		{
			string appendCount = string.Empty;
			// The first money purchase doubles the amount, e.g. 100 becomes 200, and the popup
			// shows a special label instead of the plain count.
			if (Save.GetPlayerData().isFirstExchange)
			{
				Save.GetPlayerData().isFirstExchange = false;
				count *= 2;
				appendCount = string.Format("x{0}(首充双倍)",count);
			}
			PropNode newProp = UIGlobal.OwnSingleProp(contentID, count, "现金购买");
			if (!string.IsNullOrEmpty(appendCount))
			{
				newProp.count = appendCount;
			}
			UIManager.GetUI<UISinglePopup>().Show(newProp);
		}
		else if (type == PropType.OnKeyMaxLevel)
		{
			UINotify.Show("恭喜您，已经满级了。");
		}
		else
		{
			UIGlobal.OwnPropDirect(contentID, count, true);
		}

		// Only diamond-priced items are reported to VipSystem.Cost.
		if (item.CostType == (int)MoneyType.Diamond)
		{
			VipSystem.instance.Cost(item.Cost);
		}

    }

	private void OnPurchased(bool pSucceed, object[] pArgs)
	{
		int way = (int)pArgs[1];
		if (pSucceed)
		{
			Main.LostCurrentAndCoin(item.Description, (MoneyType)item.CostType, item.Cost);
			PurchaseSuccess();
		}

        if (dealSuccess != null)
        {
            dealSuccess(pSucceed, item.ID, way);
        }

		// Cleared on success and on failure alike, so the next purchase can start.
		isPurchasing = false;
	}
}
