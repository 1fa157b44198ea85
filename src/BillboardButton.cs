using UnityEngine;

public class BillboardButton : MonoBehaviour {

	public UIButton button;
	public UILabel buttonLabel;

	// Use this for initialization
	void Start () 
	{	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void ShowBtn(string str, EventDelegate.Callback call){
		gameObject.SetActive(true);
		buttonLabel.text = str;
		// Clearing first means the button only ever runs the latest callback.
		button.onClick.Clear();
		button.onClick.Add(new EventDelegate(call));
	}

	public void HideBtn(){
		gameObject.SetActive(false);
	}
}
