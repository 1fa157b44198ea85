/*
 * Popup that lists the props received from a pack. Show fills pooled rows from PropNodes, resizes
 * the border and panel to the row count, and pops in. When the popup closes, each shown node
 * marked as rebought opens a popup announcing the refunded currency. OnLoad must run first,
 * because it creates the pool and records the starting heights.
 */
using UnityEngine;

public class UIBagPopup : UIPopup
{
	public UIGrid grid;

	public GameObject scrolPannel;
	public GameObject contentPrefab;
	private PersistPool<BagContent> pool;

	private bool isCached;
	private BagContent[] contents;

	private PropNode[] m_CurShowNodes;
	private UIWidget m_Border;
	private int m_BroderInitHeight;
	private UIPanel BagContentPanel;
	private int m_BagContentPanelInitHeight;
	private int packID = -1;

	public int TriggerGiftPopCondition { private get; set; }

	public override void OnLoad()
	{
		base.OnLoad();
		pool = new PersistPool<BagContent>(contentPrefab, grid.gameObject);
		m_Border = transform.Find("Border").GetComponent<UIWidget>();
		m_BroderInitHeight = m_Border.height;
		BagContentPanel = transform.Find("Panel").GetComponent<UIPanel>();
		m_BagContentPanelInitHeight = (int)BagContentPanel.GetViewSize().y;
	}

	void OnEnable()
	{
		UIPopup.Congratulations();
		UIScrollView scroll = scrolPannel.GetComponent<UIScrollView>();
		if(scroll != null)
		{
			scroll.ResetPosition();
		}
	}

	void OnDisable()
	{
		pool.OnDisable();
		UIChange.instance.SetGuideUIActive(true);
	}


	public override void OnShow()
	{
		base.OnShow();

	}


	/// <summary>
	/// 通过背包来显示物品
	/// </summary>
	/// <param name="nodes"></param>
	public void Show(BetterList<PropNode> nodes)
	{
		// The array copy survives the nodes.Clear below, and Closed reads it later.
		m_CurShowNodes = nodes.ToArray();
		// Closed removes itself from closed, so each Show handles exactly one close.
		closed += Closed;

		var table = CsvTable<Img>.GetTable();
		int size = nodes.size;
		for (int i = 0; i < size; i++)
		{
			var node = nodes[i];
			var content = pool.Generate();
			content.Set(table[node.imgID], node.name, node.count);
		}

		float itemHeight = grid.cellHeight;
		// The grid has two columns, so there are x + y = ceil(size/2) rows, and two rows is the
		// baseline height. For example, 5 items make 3 rows and add one cell height, while 1 item
		// makes 1 row and removes one.
		int x = size / 2;
		int y = size % 2;

		m_Border.height = m_BroderInitHeight + (x + y - 2) * (int)itemHeight;
		BagContentPanel.SetRect(0, 0, BagContentPanel.GetViewSize().x, m_BagContentPanelInitHeight + (x + y - 2) * (int)itemHeight);
		grid.Reposition();
		// Empties the caller's list after its rows have been built.
		nodes.Clear();

		OnPopIn(-100000);
	}


	public void Closed()
	{
		if (m_CurShowNodes != null)
		{
			for (int i = 0; i < m_CurShowNodes.Length; i++)
			{
				var prop = m_CurShowNodes[i];
				if (prop.Rebuyed)
				{
					PopupReturnMoney(prop.PropId);
				}
			}
		}
		closed -= Closed;
	}

	void PopupReturnMoney(int propId)
	{
		Prop prop = CsvTable<Prop>.GetRow(propId);
		// For car or girl props, prop.Value is parsed as the row ID to read the cost and name. A
		// failed parse gives ID 0. Other prop types leave the cost at 0 and the name empty.
		PropType type = (PropType)prop.Type;
		int costType = 0;
		int costCount = 0;
		string name = string.Empty;
		switch (type)
		{
			case PropType.Car:
				int carId;
				int.TryParse(prop.Value, out carId);
				Car car = CsvTable<Car>.GetRow(carId);
				costType = car.CostType;
				costCount = car.Cost;
				name = car.Name;
				break;
			case PropType.Girl:
				int girlId;
				int.TryParse(prop.Value, out girlId);
				TechGirl girl = CsvTable<TechGirl>.GetRow(girlId);
				costType = girl.CostType;
				costCount = girl.RecruitCost;
				name = girl.Name;
				break;
		}
		// Cost type 1 selects prop 1002000 and any other type selects 1002001, whose name and
		// image appear in the refund text.
		int id = costType == 1 ? 1002000 : 1002001;
		Prop retProp = CsvTable<Prop>.GetRow(id);
		string desc = string.Format("您已经拥有，\n返还奖励{0}x{1}", retProp.Name, costCount);
		UIManager.GetUI<UISinglePopup>().Show(retProp.ImgID, name, desc);
	}

}
