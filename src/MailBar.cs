/*
 * One row in the mail list. InitBar stores the mail and sets the row up either as a system mail
 * with reward text and an accept button, or as a friend request with confirm and decline buttons.
 * Decline marks the mail at once; confirm marks it only after the server agrees. Both then refresh
 * the mail screen. Accept grants the attached items, shows them in the bag popup, lowers the
 * unread counter, destroys the row and invokes the refresh callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MailBar : MonoBehaviour {
	
	public UIButton cancle_friend_btn;
	
	public UIButton confirm_friend_btn;
	
	public UIButton accept_btn;
	
	public UILabel name_label;
	
	public UILabel detail_label;

	public UISprite icon_sprite;
	
	public UISprite head_srpite;
	
	private MailGetResponce mail_data;
	
	private string system_name = "系统邮件:";
	
	private string friend_name = "申请你为好友";

	private RefleshScroll reflesh;
	// Use this for initialization
	void Start () {
		
		// onPress fires on both press and release; the handlers act only when isPress is true.
		UIEventListener.Get(cancle_friend_btn.gameObject).onPress = On_cancle_friend_event;
		
		UIEventListener.Get(confirm_friend_btn.gameObject).onPress = On_confirm_friend_event;
		
		UIEventListener.Get(accept_btn.gameObject).onClick = On_accept_event; 
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void InitBar(MailGetResponce data,RefleshScroll re)
	{
		reflesh = re;
		mail_data = data;
		
		// tp 0 marks a system mail; any other value is shown as a friend request.
		if(data.tp == 0)
		{
			cancle_friend_btn.gameObject.SetActive(false);
			
			confirm_friend_btn.gameObject.SetActive(false);
			
			name_label.text = system_name;
			
			accept_btn.gameObject.SetActive(true);
			
			Init_item_name(data,detail_label);
			if(data.items != null)
			{
				if(data.items.Count>0)
				{
					List<string> itemKeys = new List<string>(data.items.Keys);
					// The icon uses the first key in dictionary enumeration order; keys must be
					// numeric or int.Parse throws.
					UIGlobal.SetPropFace(icon_sprite,int.Parse(itemKeys[0]), icon_sprite);

					icon_sprite.gameObject.SetActive(true);
					head_srpite.gameObject.SetActive(false);
				}
			}
			else
			{
				icon_sprite.gameObject.SetActive(false);
				
				head_srpite.gameObject.SetActive(true);
			}
		}
		else
		{
			cancle_friend_btn.gameObject.SetActive(true);
			
			confirm_friend_btn.gameObject.SetActive(true);
			
			name_label.text = mail_data.fname + friend_name;
			
			accept_btn.gameObject.SetActive(false);
			
			head_srpite.gameObject.SetActive(true);
			icon_sprite.gameObject.SetActive(false);
			detail_label.text = data.time;
		}
		
	}
	
	/// <summary>
	/// Without items the label shows the mail text. With items it becomes the reward prefix
	/// followed by name x count pairs, each ending in a comma. Items missing from the Prop table
	/// are logged and skipped. Example: counts 2 and 1 give prefix, NameAx2, NameBx1, with the last
	/// comma dropped.
	/// </summary>
	private void Init_item_name(MailGetResponce data,UILabel detail_label)
	{
		if(data.items == null)
		{
			Debug.Log("道具数量为零");
			
			detail_label.text = data.text;
		}
		else
		{
			detail_label.text = "奖励:";
		}
		
		if(data.items != null)
		{
			foreach (KeyValuePair<string,int> pair in data.items) {
				
				//得到道具列表里面的道具id
				int id = int.Parse(pair.Key);
				Prop prop = CsvTable<Prop>.GetRow(id);
				
				if(prop == null)
				{
					Debug.LogError("找不到对应道具" + id);
					continue;
				}
				
				detail_label.text = detail_label.text + prop.Name + "x" + pair.Value + ",";

				
				
			}

		}
		// Strips one trailing comma; this also applies to a plain mail text that ends in a comma.
		if( detail_label.text.EndsWith(","))
		{
			detail_label.text = detail_label.text.Substring(0, detail_label.text.Length - 1);
		}
		
	}
	
	//取消好友按钮
	private void On_cancle_friend_event(GameObject go,bool isPress)
	{
		if( isPress)
		{
			Debug.Log("取消好友");
			
			// Declining makes no server request; it only changes the mail's stored status.
			Save.GetNetData().Change_mail_status(mail_data.id);
			
			UIMail.RefreshMailUI();
		}
	}
	
	//确认好友按钮
	private void On_confirm_friend_event(GameObject go,bool isPress)
	{
		if(isPress)
		{
			Debug.Log("确认好友");
			
			// The connecting popup stays up until ConfirmAddCallback closes it.
			BillBoardGlobal.GetInstance().ConfirmAddFriend(ConfirmAddCallback,mail_data.fuid);
			
			UIManager.GetUI<UIConnecting>().Show("网络通讯中");
		}
		
	}

	#region 网络通讯
	private void ConfirmAddCallback(httpReponceCode code, string obj)
	{
		UIManager.GetUI<UIConnecting>().OnPopOut();
		
		if(code == httpReponceCode.success)
		{
			UIDialog dialog = UIManager.GetUI<UIDialog>();
			dialog.Show("确定", string.Empty, "已加为好友", null, null);
			
			// The mail is marked only after the server confirms, so a failed request leaves it in
			// place to retry.
			Save.GetNetData().Change_mail_status(mail_data.id);
			
			UIMail.RefreshMailUI();
		}
		else
		{
			UIDialog dialog = UIManager.GetUI<UIDialog>();
			dialog.Show("确定", string.Empty, "网络连接失败,请重新尝试", null, null);
		}
	}
	#endregion
	
	//领取按钮
	private void On_accept_event(GameObject go)
	{
		Debug.Log("领取");
		Save.GetNetData().Change_mail_status(mail_data.id);
		BetterList<PropNode> nodes = new BetterList<PropNode>();
		if(mail_data.items != null)
		{
			foreach (KeyValuePair<string,int> pair in mail_data.items) {
				
				PropNode node = UIGlobal.OwnSingleProp( int.Parse(pair.Key) , pair.Value , "查收邮件奖励");
				if(node!= null)
				{
					nodes.Add(node);
				}
			}
		}
		//弹窗
		if(nodes.buffer != null)
		{
			UIManager.GetUI<UIBagPopup>().Show(nodes);
			nodes.Clear();
			nodes = null;
		}


		// Count minus one treats the accepted mail as already read.
		UIManager.GetUI<UIMain>().Set_unread_mail_count(Save.GetNetData().Get_mail_list().Count - 1);
		
		// Unity destroys the object at the end of the frame, so the refresh callback below still
		// runs.
		Destroy(gameObject);

		reflesh.Invoke();
	}
	
	//时间换算
	private string CalculateTime(DateTime dt)
	{
		
		// Converts dt to seconds since the Unix epoch in UTC and subtracts that from the current
		// timestamp to get the elapsed seconds.
		TimeSpan ts1 = dt.ToUniversalTime() - new DateTime(1970,1,1,0,0,0,0);
		double t1 = ts1.TotalSeconds;
		
		string result = string.Empty;
		double sub_time = double.Parse(HttpUtility.GetTimeStamp()); 
		double result_time = sub_time - t1;
		
		TimeSpan ts2 = new TimeSpan(0, 0, (int)result_time); 
		
		// Hours, Minutes and Seconds are components of the span, not totals, so only the largest
		// non-zero part is shown.
		if(ts2.Hours > 0 && ts2.Hours <= 24)
		{
			result = ts2.Hours + "小时前";
		}
		else if(ts2.Hours > 24)
		{
			result = "24小时前";
		}
		else if(ts2.Minutes > 0)
		{
			result = ts2.Minutes + "分钟前";
		}
		else
		{
			int time = ts2.Seconds;
			// A negative second count is mapped into 0 to 59; for example -5 becomes 55.
			if(ts2.Seconds<0)
			{
				time = Mathf.Abs(time);
				time = 60 - time;
			}
			result = time + "秒前";
		}
		
		return result;
	}
	
}
