/*
 * Fills one contest leaderboard row: a score with a mode-dependent prefix, a background hidden on
 * the player's own row, and the rank as a sprite or a label.
 */
using UnityEngine;

public class ContestBar : BoardBarBase {
	public UISprite backNormal;

	public GameObject rankGo;
	public UILabel rankLabel;

	public UISprite rankSprite;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public override void Load(string playerID, BoardDataBase data)
	{
		ContestBoardData kind = data as ContestBoardData;
		base.Load(playerID,kind);
	    // modeScore is copied from ContestBillboard.modelBillboard, so 1 means the unlimited
	    // board.
	    if (data.modeScore == 1)
	    {
            lbScore.text = "分数:" + kind.contestScore.ToString();
	    }
	    else
	    {
            lbScore.text = "积分:" + kind.contestScore.ToString();
	    }
        
		if (data.no ==Save.GetNetData().GetMyId().ToString())
		{
			backNormal.gameObject.SetActive(false);
		}
		else
		{
			backNormal.gameObject.SetActive(true);
		}

		int rank = kind.rank;
		// Ranks up to 3 use the sprite named after the number, e.g. rank 2 uses sprite "2".
		if (kind.rank <= 3)
		{
			rankSprite.gameObject.SetActive(true);
			rankGo.SetActive(false);
			rankSprite.spriteName = rank.ToString();
		}
		else
		{
			rankSprite.gameObject.SetActive(false);
			rankGo.SetActive(true);
			rankLabel.text = rank.ToString();
		}
	}

}
