/*
 * Settlement screen for the endless race. Own builds the final score from UnlimitScore plus the
 * leaderboard assist percent, compares it with the saved high score, fills the gas-station and
 * overtake counts, and works out coins, doubled when prop 1004 was used. OnOk then records the
 * score for tasks, submits it to the leaderboard with OnSubmitResponse as callback, re-sorts the
 * endless rankings, and loads the leave-race step before jumping to the Unlimit screen.
 */
using UnityEngine;

public class UnlimitSettle : UISettlement
{
    const int CoinProp = 1002000;
    public UILabel lbHighScore;
    public ScorePoint gasStation;
    public ScorePoint overtake;
    public UILabel lbCoin;
    public UILabel lbScoreAdd;
    public UILabel lbCoinAdd;
    public UILabel lbTop;
    public UISprite imgBest;

    int finalScore;
    int coins;

    public GameObject btnShareObj;

    public override void OnLoad()
    {
        base.OnLoad();
        btnShareObj = transform.Find("BtnShare").gameObject;
        btnShareObj.SetActive(false);
    }

    public void OnShare()
    {
    }

    public void OnOk()
    {	
        TaskDispose.UpgradeScore(finalScore);
        BillBoardGlobal.SaveMyScore(finalScore, OnSubmitResponse);

        ContestGlobal.Instance.RankOnceUnlimitSort();
        UIChange.instance.LoadAys(ResultControl.LeaveRace, ToUnlimitEntry);
    }

    void OnSubmitResponse(httpReponceCode code, string obj)
    {
        if (code == httpReponceCode.success)
        {
            Message<RankGetResponce> m = JsonManager.StringToObject<Message<RankGetResponce>>(obj);
            Save.GetNetData().SetMyRankInfo(m.data);
            Debug.Log("上传分数成功" + m.data.rank);
        }
        else
        {
            Debug.Log("上传分数失败");
        }
    }

    void ToUnlimitEntry()
    {
        UIChange.instance.JumpTo("Unlimit");
    }

    public override void Own(ref  RewardInfo info)
    {
        base.Own(ref  info);
        coins = 0;
        int H = Save.GetNetData().GetHighScore();
        // The "#,###" format prints nothing for 0, so a zero value leaves an empty label.
        lbTop.text = H.ToString("#,###");

        UnlimitScore score = UnlimitScore.instance;
        finalScore = score.raceScore;
        float percent = BillBoardGlobal.GetInstance().GetAssistPercent();
        // E.g. race score 1000 and percent 0.15 add 150 for 1150; the cast drops any fraction.
        finalScore += (int)(percent * finalScore);
        lbScoreAdd.text = UIGlobal.ToPercent(percent);

        lbHighScore.text = finalScore.ToString("#,###");
        // Only a strictly higher score counts as a new best.
        bool isHighScore = finalScore > H;
        imgBest.cachedGameObject.SetActive(isHighScore);

        gasStation.Update(GKInfo.gasStationCount);
        overtake.Update(GKInfo.overTakeCount);

        float times = 1;
        bool isYao = UnlimitGlobal.instance.IsUseProp(1004);
        lbCoinAdd.text = isYao ? "100%" : string.Empty;
        if (isYao)
            times = 2;
        // E.g. 300 base and 100 gathered coins with the prop give 800.
        coins = Mathf.RoundToInt((info.CoinBase + info.CoinGather) * times);
        lbCoin.text = coins.ToString("#,###");
    }

    /// <summary>
    /// 额外的奖励在这里给你
    /// </summary>
    /// <param name="finalScore"></param>
    void GetExtraBonus(int finalScore)
    {
        UnlimitScore.Score s = UnlimitScore.instance.score;
        BetterList<UnlimitScore.Score.ScoreBonus> bonuses = s.bonuses;
        // Adds the count of every bonus whose threshold the score reaches and whose prop is the
        // coin prop; other props are skipped.
        for (int i = 0; i < bonuses.size; i++)
        {
            if (finalScore >= bonuses[i].score)
            {
                int propID = bonuses[i].propID;
                if (propID == CoinProp)
                {
                    coins += bonuses[i].count;
                }
            }
        }
    }
}
