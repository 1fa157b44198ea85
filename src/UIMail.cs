/*
 * Mail list screen. Once registered, the mail event callback resolves the pool and prefab from
 * poolName and prefabName and respawns one MailBar row per saved mail. Accept-all sums item
 * rewards from unread reward mails, marks them read, shows the total in a bag popup and zeroes the
 * unread badge. InitItem relies on pool and prefab, which are only set inside that callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class UIMail : UIBase {

	public string poolName = string.Empty;

	public string prefabName = "prefab";

	public UIGrid table;

	public UIButton accept_all_btn;

	public UIScrollView scroll;

	private bool is_update_scroll = false;

	public Vector3 v3 = new Vector3 (414, 135, 0);

	public Vector2 v2 = new Vector2 (-414, -85);
	
	private SpawnPool pool;
	
	private Transform prefab;

	private List<GameObject> items_list = new List<GameObject>();
	// Use this for initialization
	void Start () {
		UIEventListener.Get(accept_all_btn.gameObject).onClick = On_accept_all_mail;
	}
	void Awake(){
	}
	
	// Update is called once per frame
	void Update () {

		// Repositions the grid every frame so spawned or removed rows stay laid out.
		table.Reposition ();
	}
	public void RegristerMailEvent(){
		MailGlobal.Instance.mailEvent += new Action<httpReponceCode>(Mail_callBack);
	}
	public void InitItem(){
		NetDataSave data = Save.GetNetData ();
		Init_item (data.Get_mail_list ());
	}
	/// <summary>
	/// Success and failure both rebuild the list from the saved mail data; only the log message
	/// differs.
	/// </summary>
	private void Mail_callBack(httpReponceCode code){
		if (code == httpReponceCode.success) {
			Debug.Log("更新邮件");
			NetDataSave data = Save.GetNetData();
			pool = PoolManager.Pools[poolName];
			prefab = pool.prefabs[prefabName];

			InitItem();
		}else{
			Debug.Log("更新邮件失败");
			NetDataSave data = Save.GetNetData();
			pool = PoolManager.Pools[poolName];
			prefab = pool.prefabs[prefabName];

			InitItem();
		}
	}
	void OnEnable(){
		Tutorial.instance.Enter(this);
	}
	void OnDisable(){
		List<MailPostRequest> list = Save.GetNetData ().Get_send_readed_mail ();
		if (list.Count > 0) {
			string str = JsonManager.ObjectToString(list);
		}
		Tutorial.instance.Leave(this);
	}
	private void Mail_send_callback(httpReponceCode code ,string obj){
		if (code == httpReponceCode.success) {
			Debug.Log ("Mail_send_callback_success:");
			Save.GetNetData ().Clear_read_mail ();
		} else {
			Debug.Log("Mail_send_callback_fail:");
		}
	}
	private void Init_item(List<MailGetResponce> mail_list){
		// Old rows are destroyed, not returned to the pool, before new ones are spawned.
		Destroy_items ();
		for (int i = 0; i < mail_list.Count; i++) {
			Transform go = pool.Spawn(prefab);
			GameObject test_go = go.gameObject;
			test_go.transform.parent = table.transform;
			// Scale and position are reset after reparenting so the grid can lay the row out.
			test_go.transform.localScale = Vector3.one;
			test_go.transform.localPosition = Vector3.zero;
			items_list.Add(test_go);
			// Each bar gets Reflesh as its callback, so the list's scroll placement can be
			// rechecked from a row.
			test_go.GetComponent<MailBar>().InitBar(mail_list[i], Reflesh);
		}
		table.Reposition ();
	}
	/// <summary>
	/// With four or fewer mails, the scroll view moves to v3 and its clip offset becomes v2; with
	/// more, nothing changes.
	/// </summary>
	public void Reflesh(){
		List<MailGetResponce> mail_list = Save.GetNetData ().Get_mail_list ();

		if (mail_list.Count <= 4) {
			scroll.transform.localPosition = v3;
			scroll.GetComponent<UIPanel> ().clipOffset = v2;
		}
	}
	private void Destroy_items(){
		for (int i = 0; i < items_list.Count; i++) {
			UnityEngine.Object.Destroy(items_list[i]);
		}
		items_list.Clear ();
	}
	
	private void Reset_item_positon(){
		for (int i = 0; i < items_list.Count; i++) {
			items_list[i].transform.localPosition = Vector3.zero;
		}
	}

	private void On_accept_all_mail(GameObject go){
		BetterList<PropNode> props = new BetterList<PropNode> ();
		NetDataSave data = Save.GetNetData ();
		List<MailGetResponce> list = data.GetMailListWithoutAddFriend ();
		
		Dictionary<int,int> node_dic = new Dictionary<int, int>();
		for (int i = 0; i < list.Count; i++) {
			// Only mails with tp 0 and status 0 that carry items count. Quantities are summed per
			// parsed item ID, so two mails each giving item 5 x3 yield one entry of 6.
			if(list[i].tp == 0 && list[i].status == 0){
				if (list [i].items != null) {
					foreach (var item in list[i].items) {
						int key = int.Parse(item.Key);
						if(node_dic.ContainsKey(key)){
							node_dic[key] += item.Value;
						}else{
							node_dic.Add(key, item.Value);
						}
					}
					// The status changes only for mails that had items.
					data.Change_mail_status(list[i].id);
				}
			}

			// Runs once at the last index; an empty list never calls it.
			if(i == list.Count - 1){
				RefreshMailUI();
			}
		}
		foreach (var item in node_dic) {
			var node = UIGlobal.OwnSingleProp (item.Key, item.Value, "查收邮件奖励");
			if(node != null)
				props.Add(node);
		}
		// NGUI's BetterList keeps buffer null until something is added, so the popup appears only
		// when a reward was granted.
		if (props.buffer != null) {
			UIManager.GetUI<UIBagPopup> (true).Show (props);
			props.Clear();
			props = null;
		}
		UIManager.GetUI<UIMain> (true).Set_unread_mail_count (0);
		Reflesh ();
	}
	/// <summary>
	/// Rebuilds the rows and sets the main screen's unread badge to the total saved mail count.
	/// </summary>
	public static void RefreshMailUI(){
		UIManager.GetUI<UIMail> (true).InitItem ();
		UIManager.GetUI<UIMain> (true).Set_unread_mail_count (Save.GetNetData().Get_mail_list().Count);
	}
}
