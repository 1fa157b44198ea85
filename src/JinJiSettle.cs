/*
 * Builds the arena settlement screen from a race's RewardInfo. Own decides win or loss, then Load
 * builds one JJResult for the player and one for the rival from JinJiMatch's static racer data,
 * the selected contest's rules and the current contest scores. The rows are sorted winner first
 * and shown through the JinJiSettleRacer slots. OnOk leaves the race and records a new best score.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class JinJiSettleRacer
{
    private UILabel lbName;
    private UILabel lbResult;
    private UILabel lbJiFen;
    private UILabel lbHornor;

    public Cost reward;

    public Transform group;

    public Vector3 signPos { get{return group.localPosition;} }

    public void Show(JJResult data)
    {
        // The labels are looked up under group on the first Show and reused afterwards.
        if (lbName == null)
        {
            lbName = group.FindChildWidget<UILabel>("Name");
            lbResult = group.FindChildWidget<UILabel>("Result");
            lbJiFen = group.FindChildWidget<UILabel>("JiFen");
            lbHornor = group.FindChildWidget<UILabel>("Hornor");
        }
        lbName.text = data.name;
        lbResult.text = data.result;
        lbJiFen.text = data.jifen;
        lbHornor.text = data.honorBi.ToString();
        reward.Show(data.money);
    }
}

public class JJResult
{
    public int id;
    public int seq;

    public string name;
    public string result;
    public string jifen;

    public Fee money;

    public JJResult(int id, int seq)
    {
        this.id = id;
        this.seq = seq;
        this.money = new Fee();
        this.money.type = 1;
    }

    public bool isPlayer { get; private set; }

    public int raceJiFen;
    public int honorBi;

    /// <summary>
    /// Stores the base score and builds the label from it. The change is wrapped in NGUI colour
    /// markup and gets a plus sign only when positive, so base 1500 with 20 shows "+20", while 0
    /// and -15 show no plus.
    /// </summary>
    public void SetJiFen(int jfBase, int crement)
    {
        raceJiFen = jfBase;
        string dJF;
        if (crement > 0)
        {
            dJF = string.Format("+{0}", crement);
        }
        else
        {
            dJF = crement.ToString();
        }
        jifen = string.Format("{0}[de842b]  {1}[-]", jfBase, dJF);
    }
}

public class JinJiSettle : UISettlement
{
    const int Player = 1;
    const int Rival = 2;

    public UISprite imgLogo;
    public JinJiSettleRacer[] racers;

    private int totalSecs;
    private ContestCondition condition;
    public UISprite imgLight;
    public GameObject btnShareObj; //分享按钮

    public override void OnLoad()
    {
        base.OnLoad();
        btnShareObj = transform.Find("BtnShare").gameObject; //屏蔽分享按钮
        btnShareObj.SetActive(false);
    }

    /// <summary>
    /// Seconds are not zero-padded: 125 gives "2:5".
    /// </summary>
    public string GetRaceTimeStr(int secs)
    {
        int minute = secs / 60;
        int second = secs % 60;
        return string.Format("{0}:{1}", minute, second);
    }

    public void OnShare()
    {
    }

    public void OnOk()
    {
        
        UIChange.instance.LoadAys(ResultControl.LeaveRace, ToJinJiEntry);
        int currentScore = ContestGlobal.Instance.GetPlayerContestScore();
        // A missing key reads as 0, so the first finished race sets the record whenever its score
        // is positive.
        int scoreHistory = PlayerPrefs.GetInt("MaxScoreHistoryInRace");
        if (currentScore > scoreHistory)
        {
            PlayerPrefs.SetInt("MaxScoreHistoryInRace", currentScore);
            int curSection = Main.GetScoreStageInRaceSection(currentScore);
            // The stage event fires only when the new best moves into a higher score section than
            // the old best.
            if (curSection > Main.GetScoreStageInRaceSection(scoreHistory))
            {
                Main.TriggerEventByStageInRaceSection(curSection);
            }
        }
    }

    void ToJinJiEntry()
    {
        UIChange.instance.JumpTo("JinJi");
    }

    /// <summary>
    /// The winner gets seq 1 and the loser seq 2, which sets the display order. The winner shows
    /// the race time and win rewards; the loser shows fixed unfinished text and fail rewards. The
    /// base score is the player's for id 1 and the enemy's otherwise, plus m_WinAddScore on a win
    /// or failScore on a loss.
    /// </summary>
    public JJResult Load(int id, JJRacerData data, bool isWin)
    {
        var isPlayer = id == 1;
        int seq = isWin ? Player : Rival;
        var result = new JJResult(id, seq);
        result.name = data.name;
        if (isWin)
        {
            result.result = GetRaceTimeStr(totalSecs);
            result.money.count = condition.rewardCoin;
            result.honorBi = condition.rewardHonorCoin;
        }
        else
        {
            result.money.count = condition.failCoin;
            result.honorBi = condition.failHonorCoin;
            result.result = "未完成";
        }
        int fromBase = isPlayer ? ContestGlobal.Instance.GetPlayerContestScore() : ContestGlobal.Instance.enemyContestScore;
        int increment = !isWin ? condition.failScore : ContestGlobal.Instance.m_WinAddScore;
        result.SetJiFen(fromBase, increment);
        return result;
    }

    public override void Own(ref RewardInfo info)
    {
        base.Own(ref info);
        //Success or Fail
        bool isWin = info.RewardLevel != GKRewardLevel.notPass;

        imgLogo.spriteName = isWin ? "ShengLi" : "ShiBai";
        imgLogo.MakePixelPerfect();

        totalSecs = Mathf.RoundToInt(UIManager.GetUI<UIGame>(true).past);
        
        condition = ContestGlobal.Instance.GetSelectContest();
        
        //将玩家与对手信息加入
        var racerDatas = new List<JJResult>();
        //玩家
        var me = Load(Player, JinJiMatch.selfData, isWin);
        racerDatas.Add(me);

        //对手
        var rival = Load(Rival, JinJiMatch.rivalData, !isWin);
        racerDatas.Add(rival);
        

        //排序
        racerDatas.Sort(((one, other) => { return one.seq < other.seq ? -1 : 1; }));

        for (int i = 0; i < racerDatas.Count; i++)
        {
           
            racers[i].Show(racerDatas[i]);

            if (racerDatas[i].id == Player)
            {
                var lPos = imgLight.cachedTransform.localPosition;
                lPos.y = racers[i].group.localPosition.y;
                imgLight.cachedTransform.localPosition = lPos;
            }
        }
        
        Save.SaveData();
    }
}
