using UnityEngine;

/// <summary>
/// 快速支付的UI弹窗
/// </summary>
public class UIQuickPayment : UIPopup
{
	/// <summary>
	/// 支付面板上的图片
	/// </summary>
	public UISprite icon;
	/// <summary>
	///支付面板上的数量
	/// </summary>
	public UILabel count;
	/// <summary>
	/// 支付面板物品名称
	/// </summary>
	public UILabel itemNameLabel;
	/// <summary>
	/// 支付面板尾巴标签 说明
	/// </summary>
	public UILabel tailLb;
	/// <summary>
	///购买管理类
	/// </summary>
	UIStore store;
	/// <summary>
	/// 提示
	/// </summary>
	public GameObject hint;
	
	/// <summary>
	/// 购买成功的委托
	/// </summary>
	public event System.Action paySuccess;
	/// <summary>
	/// 购买物品的ID值
	/// </summary>
	int id = -1;
	/// <summary>
	/// {0} receives the store row's Cost for the item being offered.
	/// </summary>
	const string PayFormat = "不足，是否花{0}元购买?";

	/// <summary>
	/// 当弹出之后是否继续
	/// </summary>
	public bool isContinueOnPopOut = true;

	/// <summary>
	/// 加载UI方法的重载
	/// </summary>
	public override void OnLoad()
	{
		base.OnLoad();
		UIButton ok = transform.FindChild("Ok").GetComponent<UIButton>();
		// The Ok button is looked up by child name once at load, so the prefab must keep a child
		// called "Ok".
		EventDelegate.Add(ok.onClick, Purchase);
		store = UISellHub.Store;
		// Closing resumes the game, balancing the pause taken in OnEnable.
		this.closed += Close;
	}

	/// <summary>
	/// 隐藏UI方法的重载
	/// </summary>
	public override void OnHide()
	{
		// Leaves the popup stack before the base hide runs.
		OnPopOut();
		base.OnHide();
	}

	/// <summary>
	/// 购买成功执行
	/// </summary>
	/// <param name="success">是否成功</param>
	/// <param name="id">物品ID</param>
	/// <param name="way">购买方式</param>
	void store_dealSuccess(bool success, int id, int way)
	{
		//只有在显示状态下时才回调
		if (!InShowing()) return;

		if (success)
		{
            // Both outcomes are logged as errors so they show up under LogUser.All; the text
            // depends on whether the finished deal matches this popup's id.
            ToolLog.LogError(LogUser.All, this.id == id ? "快捷支付成功" : "快捷支付失败");
			// Fires on any successful deal while the popup is showing, even one whose id differs
			// from the offered item.
			if (paySuccess != null) paySuccess();
		}
	}

	/// <summary>
	/// 对物品进行购买
	/// </summary>
	void Purchase()
	{
		// The popup leaves the stack before buying, so a store prompt opened by the purchase is
		// not stacked under it.
		OnPopOut();
		GameAnalyzeLM.Instance.PayPointUIPOPCount(id);
		store.Item_buy(id, true);
	}

	/// <summary>
	/// 关闭界面
	/// </summary>
	void Close()
	{
		UIGlobal.Pause(false);
	}

	/// <summary>
	/// 在物品可用的情况下
	/// </summary>
	void OnEnable()
	{
		// The game is paused for as long as the popup is enabled.
		UIGlobal.Pause(true);
		//绑定委托
		store.dealSuccess += store_dealSuccess;
		// The hint shows only while the player data still marks the first exchange.
		hint.SetActive(Save.GetPlayerData().isFirstExchange);
	}

	/// <summary>
	/// 在物品不可用的情况下
	/// </summary>
	void OnDisable()
	{
		store.dealSuccess -= store_dealSuccess;
		// Non-short-circuit OR: the pause stays on in a race, or in endless mode while several
		// popups are stacked.
		bool on = UIGlobal.isInGame |
			(UIGame.gt == GameType.Infinite &&
			PopupControl.instance.isMultiPops);
		UIGlobal.Pause(on);
	}

	/// <summary>
	/// 显示快速支付的UI弹窗
	/// </summary>
	/// <param name="costType">货币类型</param>
	/// <param name="imgName">图片名称</param>
	/// <param name="count">数量</param>
	/// <param name="id">物品ID</param>
	public void Show(MoneyType costType, string imgName, string count, int id)
	{
		icon.spriteName = imgName;
		icon.MakePixelPerfect();

		// Fits the icon into a 72 by 72 box after making it pixel perfect, so large sprites do not
		// overflow.
		UIGlobal.ResizeInBox(icon, 72, 72);
		this.count.text = count.ToString();
		itemNameLabel.text = costType == MoneyType.Coin ?
			MulLan.GetText(101) : MulLan.GetText(102);
		this.id = id;
		// Expects id to exist in the StoreItem table; the price comes from there, not from the
		// count argument.
		tailLb.text = string.Format(PayFormat, CsvTable<StoreItem>.GetRow(id).Cost);
		OnPopIn();
	}
}
