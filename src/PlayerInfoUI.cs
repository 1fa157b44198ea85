/*
 * Fills the player profile panel with VIP state, portrait, ID and name each time it is enabled,
 * reading everything from the save data. Start wires the edit and login buttons and subscribes to
 * the name-refresh event, so after a rename only the name label is updated.
 */
using UnityEngine;

public class PlayerInfoUI : MonoBehaviour 
{
	public UISprite Picture;
	public UILabel Name;
	public UILabel ID;
	public UILabel VIP;
	public UIButton EditBtn;
	public UIButton LoginBtn;
	public GameObject[] VipStatus;

	void Start () 
	{
		EventDelegate.Add (EditBtn.onClick, delegate() 
		{
			Edit();
		});
		EventDelegate.Add (LoginBtn.onClick , delegate() 
		{
			Login();
		});
		EventManager.RegisterEvent (EventKey.refreshName , RefreshName , false);
	}

	void RefreshName(object[] pArgs)
	{
		Name.text = Save.GetPlayerData().name;
	}

	void Update () 
	{
	
	}
	public void Show()
	{

	}

	public void Login()
	{
		SDKManager.Login();
	}

	private void LoginCallBack(httpReponceCode code , string obj)
	{

	}
	public void Edit()
	{
		ReNameGlobal.instance.Show ();
	}
	/// <summary>
	/// Unity calls OnEnable before Start on the first activation, so the panel shows its data
	/// before the buttons are wired.
	/// </summary>
	void OnEnable()
	{
		ShowPlayerInfo ();
	}

	void ShowPlayerInfo()
	{
		SetVip ();
		SetPicture ();
		SetPlayerInfo ();
	}

	void SetVip()
	{
		bool ishasVip = Save.GetPlayerData ().isVip;
		if (ishasVip) 
		{
			VIP.text = "已激活";
			// VipStatus needs at least two objects: index 0 is shown when the player is not VIP
			// and index 1 when they are.
			VipStatus[0].SetActive(false);
			VipStatus[1].SetActive(true);
		}
		else
		{
			VIP.text = "未激活";
			VipStatus[0].SetActive(true);
			VipStatus[1].SetActive(false);
		}
	}

	void SetPicture()
	{
		int girlId = Save.GetGirlData().selected;
		// A negative selection uses a fixed default sprite. Otherwise the girl row's HeadID picks
		// the Img row, and that row's Name is the sprite shown.
		if (girlId < 0) 
		{
			Picture.spriteName = "XiaoRenWu11";
		} else 
		{
			int headId = CsvTable<TechGirl>.GetRow(girlId).HeadID;
			string spriteName = CsvTable<Img>.GetRow(headId).Name;
			Picture.spriteName = spriteName;
		}
	}

	void SetPlayerInfo()
	{
		NetDataSave netSave = Save.GetNetData ();
		ID.text = netSave.GetMyId().ToString();
		Name.text = Save.GetPlayerData().name;
	}

}
