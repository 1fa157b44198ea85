using UnityEngine;

public class RankSprite : MonoBehaviour {
	public UISprite rankSprite;
	public UILabel rankLabel;
	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}

	public void Init(int rank)
	{
		// Ranks 1 to 3 use their own sprite, named by the number; every rank above uses sprite "4"
		// with the number on a label.
		if (rank <= 3)
		{
			rankSprite.spriteName = rank.ToString();
			rankLabel.gameObject.SetActive(false);
		}else{
			rankSprite.spriteName  = "4";
			rankLabel.gameObject.SetActive(true);
			rankLabel.text = rank.ToString();
		}
	}
}
