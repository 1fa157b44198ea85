/*
 * Draws one row of the friend or world ranking and handles its buttons. InitBar takes the list
 * state (0 world, 1 friend) and a FriendWorldBoardData row. It decides which of the add-friend,
 * invite, video and dimming widgets show, then highlights the row when its id matches the player's
 * own id. Load fills the inherited fields and writes the top score. The add-friend button checks
 * login and binding in the saved net data before queuing a request, and otherwise offers login or
 * binding through a dialog.
 */
using UnityEngine;

public class FriendWorldBillboardBar : BoardBarBase
{

	private const int Invite = 1;
	private const int AddFriend = 2;

	public GameObject worldAddBtn;
	//录像
	public UIButton vedioBtn;
	//加好友 或移除按钮
	public UIButton inviteBtn;
	//排名
	public UILabel rankLabel;
	public RankSprite rankSprite;
	//置灰蒙版
	public UISprite darkBackSprite;
	//高亮背景色
	public UISprite normalBGSprite;
	//背后那一块
	public UISprite nameBg;
	//背景车
	public UISprite carBg;

	private FriendWorldBoardData barData;

	private string bgNormal = "DiBan";
	private string bgHighLight = "JieSuanAnNiu2";

	//需要换色值
	private string nameBgNor = "An";
	private string nameBgHigh = "Liang";
	/// <summary>
	/// Car background sprite names, swapped together with the name background by WidgetNormal and
	/// WidgetHigh.
	/// </summary>
	private string carBgNor = "ZhengChangWen";
	private string carBgHigh = "FaGuangWen";

	//蓝色和紫色
	public static Color blueColor = new Color(153f/255, 223f/255, 1);
	/// <summary>
	/// Score label colours: blue for other rows, brown for the player's own row.
	/// </summary>
	public static Color brownColor = new Color(118f/255, 45f/255, 0);
	// Use this for initialization
	void Start ()
	{
		BindEvent();
	}

	// Update is called once per frame
	void Update ()
	{
		// Login_state is static, so the first bar to update after a login clears it and starts
		// binding; the other bars then see 0.
		if (HttpUtility.Login_state == 1)
		{
			HttpUtility.Login_state = 0;
			BindFriend();
		}
	}

	public void InitMyBar(RankGetResponce data)
	{
		var info = data.info;
		// The info field holds JSON for the player's save, and the racer name is taken from it.
		NetSave netSave =  JsonManager.StringToObject<NetSave>(info);
		FriendWorldBoardData myData = new FriendWorldBoardData();
		myData.Fill(data, netSave);
		// Load writes topScore into the score label. The next lines overwrite it with data.score
		// and set the rank and name.
		Load(data.uid.ToString(), myData);
		lbScore.text = FormatNo(data.score);
		rankLabel.text = data.rank.ToString();
		lbRacerName.text = netSave.racerName;
	}

	public void InitBar(byte state, string playerID, BoardDataBase data)
	{
		FriendWorldBoardData wData = data as FriendWorldBoardData;
		if (wData.isFriend)
		{
			UnityEngine.Debug.Log("true）））））））））））））");
		}
		this.barData = wData;
		rankSprite.Init(barData.rank);
		// Friends get no add button, though the friend branch below may change this.
		worldAddBtn.SetActive(!wData.isFriend);
		//没有视频
		if (wData.vedioUrl != null)
		{
			vedioBtn.gameObject.SetActive(true);
		}
		else
		{
			vedioBtn.gameObject.SetActive(false);
		}
		// The world list has no invite button and no dimming.
		if (state == 0)
		{
			inviteBtn.gameObject.SetActive(false);
			darkBackSprite.gameObject.SetActive(false);
		}
		else
		{
			//存在好友
			if (wData.isPlayGame)
			{
				// isPlayGame chooses between a normal row, with the add button only for
				// non-friends, and a dimmed row with an invite button.
				darkBackSprite.gameObject.SetActive(false);
				inviteBtn.gameObject.SetActive(false);	
				worldAddBtn.SetActive(false);
				//已经是好友
				if (!wData.isFriend)
				{
					worldAddBtn.SetActive(true);
				}
				
			}
			else
			{
				//未登录
				darkBackSprite.gameObject.SetActive(true);
				inviteBtn.gameObject.SetActive(true);
				worldAddBtn.gameObject.SetActive(false);
			}
		}
		//是自己高亮，否则正常
		if (wData.id == Save.GetNetData().GetMyId())
		{
			// The player's own row switches atlas and sprite and hides every action button,
			// whatever the branches above chose.
			UIAtlas atl = UIGlobal.GetAltas("Common");
			normalBGSprite.atlas = atl;
			normalBGSprite.spriteName = "XuanZhongZhuangTai";
			darkBackSprite.gameObject.SetActive(false);
			worldAddBtn.gameObject.SetActive(false);
			inviteBtn.gameObject.SetActive(false);
			WidgetHigh();
		}
		else{
			UIAtlas atl = UIGlobal.GetAltas("InifiniteReady");
			normalBGSprite.atlas = atl;
			normalBGSprite.spriteName = "Di";
			WidgetNormal();
		}


		Load(playerID, data);
	}
	//设置默认条已经其他条的UI
	void WidgetNormal(){
		lbScore.color = blueColor;
		nameBg.spriteName = nameBgNor;
		carBg.spriteName = carBgNor;
	}

	void WidgetHigh(){
		lbScore.color = brownColor;
		nameBg.spriteName = nameBgHigh;
		carBg.spriteName = carBgHigh;
	}

	public override void Load(string playerID, BoardDataBase data)
	{
		base.Load(playerID, data);
		FriendWorldBoardData wData = data as FriendWorldBoardData;
		lbScore.text = FormatNo(wData.topScore);
	}

	private void BindEvent(){
		// Bound once in Start. The handlers read barData at click time, so they follow the latest
		// InitBar.
		UIEventListener.Get(worldAddBtn).onClick = SendAddFriend;
		UIEventListener.Get(vedioBtn.gameObject).onClick = VedioBtnEvent;
		UIEventListener.Get(inviteBtn.gameObject).onClick = SendInviteFriend;
	}

	public static string FormatNo(int num){
		// The "#,###" pattern gives an empty string for 0, so zero is returned as "0". For
		// example, 1234567 becomes 1,234,567 in a culture using commas.
		var s = num.ToString("#,###");
		if (s == string.Empty)
		{
			return "0";
		}
		else
		{
			return s;
		}
	}
	/// <summary>
	/// 发向服务器 加状态
	/// </summary>
	private void SendAddFriend(GameObject go){
		// A bid above zero counts as logged in; without it, a dialog offers Login.
		UnityEngine.Debug.Log("bar加好友" + barData.topScore);
		//已经登陆过
		if (Save.GetNetData().Get_EvnoNia_bid() > 0)
		{
			//已经绑定
			if (Save.GetNetData().isBind)
			{
				// Reached only when logged in and isBind is set. Queues barData.id in
				// BillBoardGlobal and confirms with a dialog.
				BillBoardGlobal.GetInstance().Add_addFriend_id(barData.id);
				UnityEngine.Debug.Log("bar加好友" + barData.id);
				UIManager.GetUI<UIDialog>(true).Show("确定", string.Empty, "请求已发送", null, null);
			}
			else
			{
				UnityEngine.Debug.Log("没有绑定 不能加好友");
				// Confirming this dialog runs BindFriend.
				UIManager.GetUI<UIDialog>(true).Show("绑定账号", string.Empty, "没有绑定 不能加好友", BindFriend, null);
			}
		}
		else{
			UIManager.GetUI<UIDialog>(true).Show("登录", "取消", "登录账号才能添加好友", Login, null);
		}
	}

	void BindFriend()
	{
		// Bind_bid_callBack only records isBind. Unlike BindAccountCallBack in the list, it does
		// not reload anything.
		BillBoardGlobal.GetInstance().Net_bind_bid(new HttpResponceDelegate(Bind_bid_callBack));
	}
	private void Login(){
		UnityEngine.Debug.Log("bar登录" + barData.id);
		SDKManager.Login();
	}

	void Bind_bid_callBack(httpReponceCode code, string obj)
	{
		if (code == httpReponceCode.success)
		{
			CommonMsg msg = JsonManager.StringToObject<CommonMsg>(obj);
				
			// err 0 means bound. Any other value shows a dialog and keeps isBind unchanged.
			if (msg.err == 0)
			{
				UnityEngine.Debug.Log("绑定bid成功");
				//防止重复绑定
				Save.GetNetData().isBind = true;
			}
			else
			{
				UIManager.GetUI<UIDialog>(true).Show("确定", string.Empty, "不能重复绑定", null, null);
			}
		}
		else
		{	//提示框
			UIManager.GetUI<UIDialog>(true).Show("确定", string.Empty, "绑定账号失败，请检查网络", null, null);
		}
	}

	/// <summary>
	/// 发向服务器 加状态
	/// </summary>
	private void SendInviteFriend(GameObject go){
		UnityEngine.Debug.Log("bar邀请好友" + barData.topScore);
		// Adds barData.id to BillBoardGlobal's invite list and shows the dialog without waiting
		// for a network result.
		BillBoardGlobal.GetInstance().AddInviteFriendList(barData.id);
		UIManager.GetUI<UIDialog>(true).Show("确定", string.Empty, "请求已经发送", null, null);
	}

	/// <summary>
	/// 看录像
	/// </summary>
	/// <param name="go"></param>
	private void VedioBtnEvent(GameObject go){
		// Only logs the row's top score.
		UnityEngine.Debug.Log("bar看录像" + barData.topScore);
	}
}
