using UnityEngine;

public class GameInfoUI : MonoBehaviour 
{
	public UILabel Distance;
	public UILabel Rank;
	public UILabel Score;
	public UILabel Reward;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	void OnEnable()
	{
		Show ();
	}
	public void Show()
	{
		// The rank info is fetched each time the object is enabled, so the display reflects the
		// latest network data.
		NetDataSave netSave = Save.GetNetData ();
		Rank.text = netSave.GetMyRankInfo ().rank.ToString ();
		Score.text = netSave.GetMyRankInfo ().score.ToString ();
	}
}
