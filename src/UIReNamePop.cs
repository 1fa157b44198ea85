/*
 * Rename popup. Start wires the confirm, cancel and random buttons. Confirm uploads the input text
 * through ReNameGlobal. Cancel closes the popup, resets the input to defaultName and finishes the
 * rename story action. Random fills the input with a generated name. Show opens the popup with
 * preset text.
 */
using UnityEngine;

public class UIReNamePop : PopupBase
{
    public UIInput input;// 获取玩家输入的名字
    public GameObject btnConfirm;// 确定改名
	public GameObject btnCancel;// 取消改名
	public GameObject random ;// 随机换名
	public const string defaultName= "请输入名字"; 
	 
	void Start () {
         UIEventListener.Get(btnConfirm).onClick = OnConfirm;
		 UIEventListener.Get(btnCancel).onClick = OnCancle;
		 UIEventListener.Get(random).onClick = OnRandom;
	}
	void Update () {
		
	}
	void OnConfirm(GameObject go)
	{		Debug.Log("确定改名");
			ReNameGlobal.instance.UpLoadName(input.value);// 上传名字		
	}
	void OnCancle(GameObject go)
	{   Debug.Log("取消改名");
	    // Only cancel closes the popup here. Confirm leaves it open and just uploads the name.
	    OnPopOut();
		input.value = defaultName;// 输入得文本清除
	    StoryManager.FinishAction(ReNameGlobal.storyId, 0, 0);	
		Debug.Log("退出改名"+ ReNameGlobal.storyId);		
	}
	public void Show(string name = "请输入名字")
	{
		OnPopIn();
		input.value = name;		
	}
	void OnRandom(GameObject go)
	{			
        input.value = ReNameGlobal.instance.RandomName();// 获得随机名字
	}	
}
