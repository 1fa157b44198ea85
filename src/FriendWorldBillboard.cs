/*
 * Fills a scrolling ranking list with world or friend entries fetched over the network, driven by
 * SetBillBoardState. World mode requests the world rank directly. Friend mode first checks the
 * saved net data for a bId and a binding; otherwise it shows a single BillboardButton that starts
 * login or binding. Each HTTP callback stores the parsed rows in the saved net data, reads them
 * back and passes them to the inherited Add. The rows are drawn by manager_setContent as
 * FriendWorldBoardData bars. Failures and empty results hide the loading indicator and turn the
 * button into a retry.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendWorldBillboard : BillboardBase
{
	public delegate void updateMyWorldBar(RankGetResponce data);
	/// <summary>
	/// Button captions used by SetBillBoardState and the callbacks for the not-logged-in,
	/// not-bound, failed and empty cases.
	/// </summary>
	protected const string LoginStr = "点击登录查看好友榜";
	protected const string RebindStr = "点击绑定账号查看好友榜";
	protected const string ReconnectStr = "联网失败,点击重新刷新排行榜";
	//No data found.
	protected const string dataNotFound = "暂无数据,点击重新获取";

	public BillboardButton billboardBtn;
	public UIPanel scrollPanel;
	public GameObject loading;

	/// <summary>
	/// 0 for the world list, 1 for friends. It is set by SetBillBoardState and passed to each bar
	/// so the bar can choose its buttons.
	/// </summary>
	private byte currentBillBoardState;
	private RankGetResponce[] friendData = new RankGetResponce[0];
	private RankGetResponce[] worldData = new RankGetResponce[0];

	// Use this for initialization
	void Start ()
	{
		UnityEngine.Debug.Log("id______" + Save.GetNetData().GetMyId());
	}
	protected override void OnEnable()
	{
	}

	private void OnDisable()
	{
		BillBoardGlobal.GetInstance().Net_add_friend();
	}

	public void Call(httpReponceCode code, string obj)
	{
		if (code == httpReponceCode.success)
		{
			UnityEngine.Debug.Log("上传登录天数成功");
		}
		else
		{
			UnityEngine.Debug.Log("上传登录天数失败");
		}
	}

	protected void On_login(){
		UnityEngine.Debug.Log("登錄********************");
		SDKManager.Login();
	}


	protected void On_reconnect_friend(){
		UnityEngine.Debug.Log("重新连接好友********************");
		Net_get_friendRank();
	}

	protected void On_reconnect_world(){
		UnityEngine.Debug.Log("重新连接世界********************");
		Net_get_worldRank();
	}

	protected void On_rebind(){
		UnityEngine.Debug.Log("重新绑定********************");
		BindAccount();
	}

	void Update(){

		// When the friend list is shown and HttpUtility reports Login_state 1, the flag is reset
		// to 0, so binding starts once per reported login.
		if (currentBillBoardState ==1 && HttpUtility.Login_state == 1)
		{
			HttpUtility.Login_state = 0;
			BindAccount();
		}
	}

	protected override void manager_setContent (GameObject barObj, EndlessData data)
	{
		FriendWorldBoardData wData = data as FriendWorldBoardData;
		if (wData != null)
		{
			var bar = barObj.GetComponent<FriendWorldBillboardBar>();
			bar.InitBar(this.currentBillBoardState, data.no, wData);
		}
	}

	protected override void Add (RankGetResponce[] datas, bool isReplace)
	{
		// Fixes the row type to FriendWorldBoardData, so the cast in manager_setContent matches.
		Add<FriendWorldBoardData>(manager, datas, isReplace);
	}


	protected override void BeginRequest (int page)
	{
		
	}

	public void SetBillBoardState(byte state){
		currentBillBoardState = state;
		// Clears the list before either branch, so rows from the previous state are dropped.
		manager.Clean_data();
		// State 0 fetches the world list and any other value goes to the friend branch. There, a
		// bId above zero counts as logged in, and isBind chooses between fetching and showing the
		// rebind button.
		if (state == 0)
		{	//世界
			
			Net_get_worldRank();
		}else{
			//好友
			// 已绑定
			if (Save.GetNetData().bId > 0)
			{
				//绑定
				if (Save.GetNetData().isBind)
				{
					Net_get_friendRank();
				}
				else
				{
					//没有绑定 弹出绑定按钮
					loading.gameObject.SetActive(false);
					scrollPanel.gameObject.SetActive(false);
					billboardBtn.ShowBtn(RebindStr, On_rebind);
				}
			}
			else{
				//没有登录
				{
					scrollPanel.gameObject.SetActive(false);
					billboardBtn.ShowBtn(LoginStr, On_login);
					loading.SetActive(false);
					return;
				}
			}
		}
		//if 世界榜 直接刷新
		//else 绑定？刷新： 弹出绑定
	}

	protected void BindAccount(){
		// On success, BindAccountCallBack marks the account bound and fetches the friend list.
		BillBoardGlobal.GetInstance().Net_bind_bid(new HttpResponceDelegate(BindAccountCallBack));
	}

	public void Net_get_worldRank(){
		loading.SetActive(true);
		// Sends page argument 1. The list panel and button stay hidden until WorldRankCallBack
		// answers.
		BillBoardGlobal.GetInstance().NetGetWorldRank(new HttpResponceDelegate(WorldRankCallBack),1);

		scrollPanel.gameObject.SetActive(false);
		billboardBtn.HideBtn();
	}

	void BindAccountCallBack(httpReponceCode code, string obj){
		if (code == httpReponceCode.success)
		{
			CommonMsg msg = JsonManager.StringToObject<CommonMsg>(obj);
			if (msg.err == 0)
			{
				UnityEngine.Debug.LogError("绑定账号成功");
				//防止重复绑定
				Save.GetNetData().isBind = true;
				// isBind is set before fetching, so SetBillBoardState will not offer the rebind
				// button again.
				Net_get_friendRank();
			}
			else
			{
				// A nonzero err leaves isBind unchanged and only shows a dialog.
				UIManager.GetUI<UIDialog>(true).Show("确定", string.Empty, "不能重复绑定", null, null);
			}
			
		}
		else
		{
			UnityEngine.Debug.LogError("绑定账号失败失败");
			UIManager.GetUI<UIDialog>(true).Show("确定", string.Empty, "通信失败，请检查网络", null, null);

			billboardBtn.ShowBtn(RebindStr, On_rebind);
		}
	}

	void WorldRankCallBack(httpReponceCode code, string obj){
		if (code == httpReponceCode.success)
		{
			NetDataSave net = Save.GetNetData();
		
			Message<List<RankGetResponce>> data = JsonManager.StringToObject<Message<List<RankGetResponce>>>(obj);
			if (data == null)
			{
				UnityEngine.Debug.LogError("世界棒数据解析错误");
				return;
			}
			
			UnityEngine.Debug.Log("加载世界棒成功" + data.data.Count +  "______" + data.err);
			// An empty list offers a retry with dataNotFound instead of drawing rows.
			if (data.data.Count <= 0)
			{
				billboardBtn.ShowBtn(dataNotFound, On_reconnect_world);
				loading.SetActive(false);
			}
			else{
				net.AddWorldRank(data.data);
				// Add_world_data reads the stored rows back through GetWorldRank instead of using
				// data.data directly.
				net.Set_worldrank_ts(0);
				Add_world_data();
			}
		}
		else
		{
			loading.SetActive(false);
			billboardBtn.ShowBtn(ReconnectStr, On_reconnect_world);
			UnityEngine.Debug.Log("加载世界棒失败");
		}
	}

	void Friend_rank_callback(httpReponceCode code, string obj){
		if (code == httpReponceCode.success)
		{
			UnityEngine.Debug.LogError("好友排行榜数据刷新成功");
			NetDataSave net = Save.GetNetData();
			Message<List<RankGetResponce>> data = JsonManager.StringToObject<Message<List<RankGetResponce>>>(obj);
			if (data == null)
			{
				UnityEngine.Debug.LogError("好友榜数据解析错误");
				return;
			}
			if (data.data != null)
			{
				if (data.data.Count <= 0)
				{
					billboardBtn.ShowBtn(dataNotFound, On_reconnect_friend);
					loading.SetActive(false);
				}	
				else{
					net.Set_friend_rank(data.data);
					net.Set_friend_rank_ts(0);
					loading.SetActive(false);
					Add_friend_data();
				}
			}
			else{
				UnityEngine.Debug.LogError("bid错误");
			}
		}
		else
		{
			loading.SetActive(false);
			billboardBtn.ShowBtn(ReconnectStr, On_reconnect_friend);
			UnityEngine.Debug.LogError("好友排行榜数据刷新失败");
		}
	}

	/// <summary>
	/// Hides the button and sends the request with argument 2. Loading then shows, with the list
	/// hidden until Friend_rank_callback answers.
	/// </summary>
	void Net_get_friendRank(){
		billboardBtn.HideBtn();
		BillBoardGlobal.GetInstance().Net_get_friend_rank(new HttpResponceDelegate(Friend_rank_callback),2);
		loading.SetActive(true);
		scrollPanel.gameObject.SetActive(false);
	}

	void Add_friend_data(){
		//加载好友详细数据
		scrollPanel.gameObject.SetActive(true);
		NetDataSave net = Save.GetNetData();
		// Copies the stored friend rows into the friendData array before handing them to Add.
		friendData = net.Get_friendrank().ToArray();
		Add(friendData, true);
	}

	void Add_world_data(){
		billboardBtn.HideBtn();
		scrollPanel.gameObject.SetActive(true);
		loading.SetActive(false);
		NetDataSave net = Save.GetNetData();
		worldData = Save.GetNetData().GetWorldRank().ToArray();
		Add(worldData, true);
	}
}
