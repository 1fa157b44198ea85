/*
 * Opens the detail popup for a store item. It first looks up the prop that the item contains. If
 * that prop's type is 4, the pack is expanded into display nodes and shown in the bag detail
 * popup, which also receives the triggering UI name and pop condition. Any other prop type opens
 * the single-item popup by item ID.
 */
using System.Collections.Generic;
using UnityEngine;

public class BagContentViewManager : ManagerBase
{
	public static BagContentViewManager Instance = new BagContentViewManager();
	public BagContentViewManager()
	{

	}
	public static void showBagItems(int itemId, string trrigerUIName = "", int triggerPopCondition = -1)
	{
		StoreItem storeItem = CsvTable<StoreItem>.GetRow(itemId);
		Prop prop = CsvTable<Prop>.GetRow(storeItem.ContentID);
		// A missing content prop is logged and nothing opens. A missing store row is not checked
		// here.
		if (prop == null)
		{
			Debug.LogError("道具：" + storeItem.ContentID + " 不存在");
			return;
		}
		bool isPack = prop.Type == 4;
		if (isPack)
		{
			List<PropInfo> info = PropManager.GetPack(storeItem.ContentID);
			BetterList<PropNode> rewards = new BetterList<PropNode>();
			for (int i = 0; i < info.Count; i++)
			{
				// Pack entries whose prop ID is not in the table come back null and are skipped,
				// so fewer rows than pack entries can be shown.
				PropNode node = Instance.SinglePro(info[i].PropId, info[i].PropCount);
				if (node != null)
				{
					rewards.Add(node);
				}
			}
			UIManager.GetUI<UIBagPopupDetail>().Show(rewards, itemId, trrigerUIName, triggerPopCondition);
		}
		else
		{
			UIManager.GetUI<UISinglePopupDetail>().Show(itemId);
		}
	}

	/// <summary>
	/// Copies the image, name and ID from the prop row. For a count of 5 the label becomes "X5".
	/// Returns null when the ID is not in the table.
	/// </summary>
	private PropNode SinglePro(int propId, int PropCount)
	{
		Dictionary<int, Prop> props = CsvTable<Prop>.GetTable();
		Prop prop;
		if (!props.TryGetValue(propId, out prop))
		{
			return null;
		}
		PropNode node = new PropNode();
		node.imgID = prop.ImgID;
		node.name = prop.Name;
		node.PropId = prop.ID;
		node.count = string.Format("X{0}", PropCount);
		return node;
	}
}
