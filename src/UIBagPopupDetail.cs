/*
 * Purchase confirmation popup for a pack store item. Show lists the props in the pack, titles the
 * popup with the item name, puts the price on the confirm button, remembers the item and the
 * triggering UI, and pops in. The Buy handler is hooked to closed once in OnLoad. It pops out,
 * passes the trigger condition to UIBagPopup and starts the purchase. store_dealSuccess then
 * refreshes the triggering screen by name and removes itself.
 */
using UnityEngine;

public class UIBagPopupDetail : UIPopup
{
	public UIGrid grid;

	public GameObject scrolPannel;
	public GameObject contentPrefab;
	private PersistPool<BagContent> pool;

	private BagContent[] contents;

	public UIButton CancleBtn;
	public UIButton CancleBtn1;

	public UILabel m_Title;

	public UILabel m_ConfirmBtnName;

	private int m_ItemId;
	private string m_TrrigerUIName;
	private int m_TriggerPopCondition;
	private UIWidget m_Border;
	private int m_BroderInitHeight;
	private UIPanel BagContentPanel;
	private int m_BagContentPanelInitHeight;
	public override void OnLoad()
	{
		base.OnLoad();
		pool = new PersistPool<BagContent>(contentPrefab, grid.gameObject);
		// Both cancel buttons pop out through CancleUI and do not start a purchase.
		EventDelegate.Add(CancleBtn.onClick, CancleUI);
		EventDelegate.Add(CancleBtn1.onClick, CancleUI);
		m_Border = transform.Find("Border").GetComponent<UIWidget>();
		m_BroderInitHeight = m_Border.height;
		BagContentPanel = transform.Find("Panel").GetComponent<UIPanel>();
		m_BagContentPanelInitHeight = (int)BagContentPanel.GetViewSize().y;
		closed += Buy;
	}

	void OnEnable()
	{
		UIPopup.Congratulations();
		UIScrollView scroll = scrolPannel.GetComponent< UIScrollView>();
		if (scroll != null)
		{
			scroll.ResetPosition();
		}
	}


	public override void OnShow()
	{
		base.OnShow();
	}

	/// <summary>
	/// Only pops in again and leaves the rows and item ID of the previous show unchanged.
	/// </summary>
	public void Show(int itemId)
	{
		OnPopIn(-100000);
	}

	void OnDisable()
	{
		pool.OnDisable();
	}

	/// <summary>
	/// 取消界面
	/// </summary>
	public void CancleUI()
	{
		UIChange.instance.SetGuideUIActive(true);
		OnPopOut();
	}

	/// <summary>
	/// 通过背包来显示物品
	/// </summary>
	/// <param name="nodes"></param>
	public void Show(BetterList<PropNode> nodes, int itemId)
	{
		GameAnalyzeLM.Instance.PayPointUIPOPCount(itemId);
		UIChange.instance.SetGuideUIActive(false);
		// Returns the rows from any previous show to the pool before new ones are generated.
		pool.OnDisable();
		m_ItemId = itemId;
		StoreItem store = CsvTable<StoreItem>.GetRow(itemId);
		m_Title.text = MulLan.GetText(store.Name);
		// The label shows the raw Cost field followed by the currency text.
		m_ConfirmBtnName.text = string.Format("{0}元购买", store.Cost);
		var table = CsvTable<Img>.GetTable();
		int size = nodes.size;
		for (int i = 0; i < size; i++)
		{
		    var node = nodes[i];
		    var content = pool.Generate();
		    content.Set(table[node.imgID], node.name, node.count);
		}
		
		float itemHeight = grid.cellHeight;
		// Rows are ceil(size/2) across two columns, with two rows as the baseline height. For
		// example, 6 items make 3 rows and grow the border by one cell.
		int x = size / 2;
		int y = size % 2;

		m_Border.height = m_BroderInitHeight + (x + y - 2) * (int)itemHeight;
		BagContentPanel.SetRect(0, 0, BagContentPanel.GetViewSize().x, m_BagContentPanelInitHeight + (x + y - 2) * (int)itemHeight);
		grid.Reposition();
		nodes.Clear();

		OnPopIn(-100000);
	}

	public void Buy()
	{
		OnPopOut();
		UIManager.GetUI<UIBagPopup>().TriggerGiftPopCondition = m_TriggerPopCondition;
		// Subscribing before Item_buy lets a result raised during that call reach the handler.
		// Because the handler removes itself, each purchase has one subscription.
		UISellHub.Store.dealSuccess += store_dealSuccess;
		UISellHub.Store.Item_buy(m_ItemId, false);
	}

	public void Show(BetterList<PropNode> rewards, int itemId, string trrigerUIName, int triggerPopCondition)
	{
		m_TrrigerUIName = trrigerUIName;
		m_TriggerPopCondition = triggerPopCondition;
		// Stores the trigger data first, because Buy and store_dealSuccess read it after the popup
		// closes.
		Show(rewards, itemId);
	}

	void store_dealSuccess(bool success, int id, int way)
	{
		if (success)
		{
			Debug.Log("购买成功");
			GameAnalyzeLM.Instance.PayPointPaySuccessCount(id);

			// Matched against the exact names passed to BagContentViewManager.showBagItems. An
			// empty or unknown name refreshes nothing.
			if (m_TrrigerUIName == "UIEnhancePopup")
			{
				UIEnhancePopup ui = UIManager.GetUI<UIEnhancePopup>();
				ui.GiftBagOneKeyMaxLevelSuccess();
			}
			else if (m_TrrigerUIName == "UIWeapon")
			{
				UIWeapon ui = UIManager.GetUI<UIWeapon>();
				ui.m_WeaponDescrpition.OneKeyMaxLevelSuccess();
			}
			else if (m_TrrigerUIName == "UITechGirl")
			{
				UIManager.GetUI<UITechGirl>().RefleshUI();
			}
			else if (m_TrrigerUIName == "CarShop")
			{
				UIManager.GetUI<CarShop>().RefleshModifyStatus();
				UIManager.GetUI<CarShop>().RefleshIntro(); 
			}
		}
		else
		{
			Debug.Log("购买失败");
		}
		// Runs after both success and failure, and restores the guide UI hidden by Show.
		UISellHub.Store.dealSuccess -= store_dealSuccess;
		UIChange.instance.SetGuideUIActive(true);
	}
}
