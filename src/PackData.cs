/*
 * Holds the player's saved wallet of coins, diamonds, honor coins and revives, plus prop counts
 * keyed by the id's string form. Init seeds balances from Config and grants start props through
 * PickBuffProp, which skips ids that have no entry. Cost deducts through CostEnable and, when that
 * fails, may open a quick-payment panel or a notice, throttled by a gift-bag pop object built in
 * the constructor. CheckCost runs the same test without deducting, and Earn adds funds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.GiftBagPopObject;

public class PackData : SaveBase
{
	public int CoinCount;
	public int DiamondCount;
	public int honorCoin;
	public int ReviveCount;

	private GiftBagPopObject m_GiftBagPopObject;
	///道具
	public Dictionary<string, PropStatus> CommonProps = new Dictionary<string, PropStatus>();

	public void SetGiftBagPopPopRule(int popRule)
	{
		m_GiftBagPopObject.setPopMaxInterval(popRule);
	}
	public void SetEnableGiftBagPopPop(bool isEnable)
	{
		m_GiftBagPopObject.m_IsEnable = isEnable;
	}
	public PackData()
	{
		foreach (var p in CsvTable<GiftPopData>.GetTable())
		{
			// Only the first row in table order with GiftBagID -1 is used; with no such row the
			// object stays null and Cost shows the quick-payment panel on every failure.
			if (p.Value.GiftBagID == -1 && m_GiftBagPopObject == null)
			{
				m_GiftBagPopObject = new GiftBagPopObject(p.Value);
			}
		}
	}
	public override void Init()
	{
		base.Init();
		CoinCount = Config.InitCoin;
		DiamondCount = Config.InitDiamond;
		ReviveCount = 0;
		string key;
		foreach(var item in Config.UnlimitProps)
		{
			key = item.ToString();
			// Add throws on a duplicate key, so UnlimitProps must not repeat an id and the keys
			// must be absent when Init runs.
			CommonProps.Add(key, new PropStatus(item, 0));//初始化获取无限道具
		}
		foreach (var i in JsonManager.StringToObjects<StartProp>(Config.StartPropJson))//初始化获取功能道具
		{
			PickBuffProp(i.id, i.count);
		}
	}
	/// <summary>
	/// 使用道具
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	public bool UseProp(int id)
	{
		var key = id.ToString();
		// The indexer throws for an id with no entry. Example: count 0 gives c = -1, so nothing is
		// stored and false is returned.
		var c = CommonProps[key].count;
		--c;
		var result = c >= 0;
		if (result)
		{
			CommonProps[key].count = c;
		}
		return result;
	}

	/// <summary>
	///获取道具信息
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	public PropStatus GetProp(int id)
	{
		var key = id.ToString();
		if (!CommonProps.ContainsKey(key))
			CommonProps.Add(key, new PropStatus(id, 0));
		return CommonProps[key];
	}
	public bool BuyProp(int id, int count, Cost fee)
	{
		return BuyProp(id, count, fee.type, fee.count);
	}
	public bool BuyProp(int id, int count, MoneyType priceType, int fee)
	{
		var result = true;
		Cost(priceType, fee, out result, true);
		if (result)
		{
			var key = id.ToString();
			// Reached only after a successful deduction; the indexer throws for an id without an
			// entry.
			CommonProps[key].count += count;
			var csvProp = CsvTable<Prop>.GetTable();
			var p = csvProp[id];
			if (p == null)
			{
				Debug.LogError("Prop null!");
			}
			else
			{
				Main.LostCurrentAndCoin("无尽道具购买", priceType, fee);
				Main.SetConsumeTimes("无尽道具购买");
			}
		}
		return result;
	}
	
	public void Cost(MoneyType priceType, int fee, out bool isSuccess, bool isQuickPayPopup = true)
	{
		isSuccess = false;
		
		switch (priceType)
		{
			case MoneyType.Coin:
				isSuccess = CostEnable(ref CoinCount, fee);
				if (isSuccess)
				{
					EventManager.TriggerEvent(EventKey.RefleshCoin);
				}
				break;
			case MoneyType.Diamond:
				isSuccess = CostEnable(ref DiamondCount, fee);
				if (isSuccess)
				{
					EventManager.TriggerEvent(EventKey.RefleshDiamond);
				}
				break;
			case MoneyType.honorCoin:
				// Honor coins never open the quick-payment panel, whatever the caller passes.
				isQuickPayPopup = false;
				isSuccess = CostEnable(ref honorCoin, fee);
				break;
			case MoneyType.Revive:
				isSuccess = CostEnable(ref ReviveCount, fee);
				break;
		}

		
		if (isQuickPayPopup && !isSuccess)
		{
			if (m_GiftBagPopObject != null)
			{
				// Each failed payment raises the interval counter. The panel opens only when
				// IsCanActivePop allows it; otherwise a not-enough-coins or not-enough-diamonds
				// notice is shown and UIGlobal.Pause(false) is called.
				m_GiftBagPopObject.CurPopInterval += 1;
				if (m_GiftBagPopObject.IsCanActivePop())
				{
					// The shortfall is measured against coins for Coin and against diamonds for
					// every other type.
					var count = (priceType == MoneyType.Coin) ? CoinCount : DiamondCount;
					var gap = fee - count;
					var strItem = UISellHub.Exchange.FindRightPay(priceType, gap);
					var qp = UIManager.GetUI<UIQuickPayment>();
					qp.Show(priceType, strItem.img.spriteName, strItem.lbCount.text, strItem.id);
				}
				else
				{
					if (priceType == MoneyType.Coin)
					{
						UINotify.Show("您的金币不足，请先获取更多金币!");
					}
					else
					{
						UINotify.Show("您的钻石不足，请先获取更多钻石!");
					}

					UIGlobal.Pause(false);
				}
			}
			else
			{
				var count = (priceType == MoneyType.Coin) ? CoinCount : DiamondCount;
				var gap = fee - count;
				var strItem = UISellHub.Exchange.FindRightPay(priceType, gap);
				var qp = UIManager.GetUI<UIQuickPayment>();
				qp.Show(priceType, strItem.img.spriteName, strItem.lbCount.text, strItem.id);
			}
	      
		}
	}
	///检查返回的是否成功，但是不做改变余额的操作。
	public  void CheckCost(MoneyType mType ,int fee, out bool isSuccess, bool isQuickPayPopup = true)
	{
		isSuccess = false;

		switch (mType)
		{
			case MoneyType.Coin:
				isSuccess = (CoinCount >= fee) ? true : false;
				break;
			case MoneyType.Diamond:
				isSuccess = (DiamondCount >= fee) ? true : false;
				break;
			case MoneyType.honorCoin:
				isQuickPayPopup = false;
				isSuccess = (honorCoin >= fee) ? true : false;
				break;
		}

		// Unlike Cost, this path has no gift-bag throttling and shows the panel on every failed
		// check.
		if (isQuickPayPopup && !isSuccess)
		{
			var count = (mType == MoneyType.Coin) ? CoinCount : DiamondCount;
			var gap = fee - count;
			var strItem = UISellHub.Exchange.FindRightPay(mType, gap);
			var qp = UIManager.GetUI<UIQuickPayment>();
			qp.Show(mType, strItem.img.spriteName, strItem.lbCount.text, strItem.id);
		}
	}

	private bool CostEnable(ref int money, int cost)
	{
		// Example: money 50 and cost 80 give -30, so 80 is added back and false is returned; a
		// failed check leaves the balance unchanged.
		money = money - cost;
		var result = money >= 0;
		if (!result)
		{
			money = money + cost;
		}
		return result;
	}
	public void Earn(Fee fee)
	{
		this.Earn((MoneyType)fee.type,fee.count);
        // This overload also reports the gain under the repeat-purchase cashback label.
        Main.GainCurrentAndCoin("重复购买返现", (MoneyType)fee.type, fee.count);
	}
	public void Earn(MoneyType priceType, int fee)
	{
		switch (priceType)
		{
			case MoneyType.Diamond:
				DiamondCount += fee;
				EventManager.TriggerEvent(EventKey.RefleshDiamond);
				break;
			case MoneyType.Coin:
				CoinCount += fee;
				EventManager.TriggerEvent(EventKey.RefleshCoin);
				break;
			case MoneyType.honorCoin:
				honorCoin += fee;
				break;
		}
	}
	public void EarnIfNotEnough(MoneyType priceType, int fee)
	{
		bool NeedPush = false;
		// Tops up by the full fee, not by the shortfall, and only when the balance is below it;
		// the gain is reported once afterwards.
		switch (priceType)
		{
			case MoneyType.Diamond:
				if (DiamondCount < fee)
				{
					NeedPush = true;
					Earn(priceType, fee);
				}
				break;
			case MoneyType.Coin:
				if (CoinCount < fee)
				{
					NeedPush = true;
					Earn(priceType, fee);
				}
				break;
			case MoneyType.honorCoin:
				if (honorCoin < fee)
				{
					NeedPush = true;
					Earn(priceType, fee);
				}
				break;
		}
		if (NeedPush)
		{
			Main.GainCurrentAndCoin("引导赠予", priceType, fee);
		}
	}
	/// <summary>
	/// 拾取功能道具直接赋值
	/// </summary>
	/// <param name="id"></param>
	/// <param name="count"></param>
	public void PickBuffProp(int id, int count)
	{
		var key = id.ToString();
		if (CommonProps.ContainsKey(key))
		{
			// Ids without an existing entry are ignored rather than added.
			CommonProps[key].count += count; 
		}
	}
	private int GetProb(Dictionary<int, int> pProbDict)
	{

		var sum = 0;
		foreach (KeyValuePair<int, int> prob in pProbDict)
		{
			sum += prob.Value;
		}
		// Weighted pick. Example: weights {7:3, 9:5} give sum 8 and randVal in 1..7; randVal 2
		// picks 7, while randVal 4 becomes 1 after subtracting 3 and picks 9. If nothing is
		// picked, the result is 0.
		var randVal = UnityEngine.Random.Range(1, sum);
		var propType = 0;
		foreach (KeyValuePair<int, int> prob in pProbDict)
		{
			if (randVal < prob.Value)
			{
				propType = prob.Key;
				break;
			}
			else
			{
				randVal -= prob.Value;
			}
		}
		return propType;
	}
	/// <summary>
	/// 道具自动使用状态
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	public bool AutoUse(int id)
	{
		var result = false;
		var item = GetProp(id);
		// Needs both the auto-use flag and at least one item; GetProp creates a zero entry for
		// unknown ids, so they return false.
		if (item.isAutoUsing && item.count > 0)
		{
			result = true;
		}
		return result;
	}
}
