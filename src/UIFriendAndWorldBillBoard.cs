/*
 * Switches the ranking screen between world and friend lists using a row of tab buttons. Each
 * button's GameObject name is parsed as its index. OnEvent resets every tab, runs that index's
 * action, then marks the chosen tab pressed. Enabling the screen always starts on the world list.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFriendAndWorldBillBoard : UIBase
{
	public UILabel myTopScore;
	public FriendWorldBillboard fwBillboard;
	public EndlessScroller  endScroll;
	public UIPanel scrollPanel;
	//0 world, 1 friend
	private byte currentBillBoardState;
	/// <summary>
	/// Each entry's name is its tab index, and each must carry a ButtonChange.
	/// </summary>
	public List<GameObject> btnList = new List<GameObject>();
	// Use this for initialization
	void Start ()
	{
		BindEvent();
	}
	void OnEnable()
	{
		//设置默认 世界榜
		SetWorldBillPos();
		OnEvent(0);
		Tutorial.instance.Enter(this);
	}
	void OnDisable()
	{
		Tutorial.instance.Leave(this);	
	}
	// Update is called once per frame
	void Update ()
	{	
	}
	private void SetFriendBillPos(){
		currentBillBoardState = 1;
	}

	private void SetWorldBillPos()
	{
		currentBillBoardState = 0;
	}

	private void BindEvent(){
		for (int i = 0; i < btnList.Count; i++ )
		{
			UIEventListener.Get(btnList[i]).onClick = BtnEvent;
		}
	}

	private void BtnEvent(GameObject go){
		// Names must be integers within btnList's range, so a button named 1 opens the friend
		// list; any other name makes int.Parse throw.
		int index = int.Parse(go.name);
		OnEvent(index);
	}

	public void UpdateMybar(RankGetResponce data){
		myTopScore.text = data.score.ToString();
	}

	public void OnEvent(int index)
	{
		SetButtonDefault();
		switch (index)
		{
			case 0:
				SetWorldBillPos();
				fwBillboard.SetBillBoardState(currentBillBoardState);
				
				UnityEngine.Debug.Log("世界排行");
				break;
			case 1:
				SetFriendBillPos();
				fwBillboard.SetBillBoardState(currentBillBoardState);
				
				UnityEngine.Debug.Log("好友排行");
				break;
			case 2:
				OnReward();
				break;
			case 3:
				//分享
				OnShare();
				break;
		}
		// Indexes 2 and 3 only log, but their tab is still shown as pressed.
		btnList[index].GetComponent<ButtonChange>().SetPress();
	}


	private void SetButtonDefault(){
		
		for (int i = 0; i < btnList.Count; i++)
		{
			btnList[i].GetComponent<ButtonChange>().SetDefault();
		}
	}
	private void OnReward()
	{
		UnityEngine.Debug.Log("奖励");
	}
	
	private void OnShare()
	{
		UnityEngine.Debug.Log("分享");
	}
}
