/*
 * Runs contest (竞技) settlement and leaderboard ranking on the client through one shared instance.
 * UploadContestScore stores its arguments and calls ContestResult, which charges the fee, applies
 * score, coin and honor changes to the ContestSave, updates the streak and rank, and fills
 * contestReward. It then shows a connecting panel, and after cd seconds cd_finished passes
 * contestReward to the stored callback or offers a retry. Leaderboard lists are built lazily:
 * leading racer entries get random scores, the save's dictionaries are sorted by score, and the
 * player is inserted where their score first ranks. selectType decides which ContestCondition all
 * of these read.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ContestGlobal
{
    public static readonly ContestGlobal Instance = new ContestGlobal();
    //显示竞技排行榜数量
    public static int m_RacerRankCount = 20;
    /// <summary>
    /// Number of leading unlimit entries that the player's unlimit score is checked against.
    /// </summary>
    public static int m_UnlimitRankCount = 10;
    //竞技对手:排行榜数据
    public EnemyGetRequest contestEnemy;
    //竞技对手:结算数据
    public UploadContestScorePostResponse contestReward;
    /// <summary>
    /// Chooses the condition GetSelectContest returns, the currency MinusSpend charges and the
    /// request ticket (1 for Coin, 2 otherwise).
    /// </summary>
    public MoneyType selectType = MoneyType.Diamond;

    /// <summary>
    /// Callers use GetSelectContest's result without a null check, so the selected condition must
    /// be set before ContestResult or MinusSpend runs.
    /// </summary>
    public ContestCondition coinCondition;
    public ContestCondition diamondCondition;

    public EnemyGetRequest GetEnemy()
    {
        return contestEnemy;
    }
    //连续竞技胜利局数
    public int ContinueWinCount
    {
        get { return m_ContinueWinCount; }
        set { m_ContinueWinCount = value; }
    }
    //竞技对手分数(临时处理)
    public int enemyContestScore = 0;

    //竞技结算是否上传成功
    private bool isUpLoadSuccess;
    //上传回调函数
    public uploadScore upLoadCallBack = null;
    //连续竞技胜利局数
    private int m_ContinueWinCount = 0;//默认为0

    //竞技排行榜数据
    private List<KeyValuePair<string, EnemyGetRequest>> m_ContestRacerDataList;
    //无尽排行榜数据
    private List<KeyValuePair<string, EnemyGetRequest>> m_UnlimitRacerDataList;

    #region 对外接口
    /// <summary>
    /// Built once, on the first call: leading entries get fresh random scores, then the sorted list
    /// is cached. If the saved dictionary is empty the list stays null, and the next call tries
    /// again.
    /// </summary>
    public List<KeyValuePair<string, EnemyGetRequest>> GetContestRacerDataList()
    {
        if (m_ContestRacerDataList == null)
        {
            InitTopRankRacerScore();

            //对字典降序排序
            DictionarySort(Save.GetRaceEnemySave().m_RaceEnemyDataDic, ref m_ContestRacerDataList);
        }
        return m_ContestRacerDataList;
    }

    public List<KeyValuePair<string, EnemyGetRequest>> GetUnlimitRacerDataList()
    {
        if (m_UnlimitRacerDataList == null)
        {
            InitTopRankUlimitRacerScore();

            //对字典降序排序
            DictionarySort_Unlimit(Save.GetUnlimitEnemySave().m_UnlimitEnemyDataDic, ref m_UnlimitRacerDataList);
        }
        return m_UnlimitRacerDataList;
    }

    /// <summary>
    /// Unlike GetUnlimitRacerDataList, rebuilds the unlimit list on every call.
    /// </summary>
    public void RankOnceUnlimitSort()
    {
        InitTopRankUlimitRacerScore();

        //对字典降序排序
        DictionarySort_Unlimit(Save.GetUnlimitEnemySave().m_UnlimitEnemyDataDic, ref m_UnlimitRacerDataList);
    }
    /// <summary>
    /// 初始化排序靠前的数据
    /// </summary>
    private void InitTopRankRacerScore()
    {
        Dictionary<string, EnemyGetRequest> tDic = Save.GetRaceEnemySave().m_RaceEnemyDataDic;
        Dictionary<string, EnemyGetRequest>.Enumerator e = tDic.GetEnumerator();
        int tCount = 0;

        while (e.MoveNext())
        {
            // Only the first m_RacerRankCount + 10 entries in dictionary enumeration order are
            // rescored, which is 30 with the default of 20.
            if (tCount >= m_RacerRankCount + 10)
            {
                return;
            }
            // Unity's integer Random.Range excludes the maximum, so each score falls in 1900 to
            // 2099; it is written into the saved EnemyGetRequest objects themselves.
            e.Current.Value.score = UnityEngine.Random.Range(1900, 2100);
            tCount++;
        }
    }

    private void InitTopRankUlimitRacerScore()
    {
        Dictionary<string, EnemyGetRequest> tDic = Save.GetUnlimitEnemySave().m_UnlimitEnemyDataDic;
        Dictionary<string, EnemyGetRequest>.Enumerator e = tDic.GetEnumerator();
        int tCount = 0;

        while (e.MoveNext())
        {
            if (tCount > m_UnlimitRankCount)
            {
                return;
            }
            tCount++;
        }
    }

    public UploadContestScorePostResponse GetReward()
    {
        return contestReward;
    }

    public void NetGetEnemy(HttpResponceDelegate call)
    {

    }

    public void NetGetContestRank(HttpResponceDelegate call)
    {
        var url = BillBoardGlobal.Init_get_param(3);
    }

    public void SetSelectContest(MoneyType type)
    {
        this.selectType = type;
    }

    ///得到当前类型的条件
    public ContestCondition GetSelectContest()
    {
        if (selectType == MoneyType.Coin)
        {
            return this.coinCondition;
        }

        if (selectType == MoneyType.Diamond)
        {
            return this.diamondCondition;
        }
        return null;
    }

    //竞技等待时间
    private int cd = 3;
    /// <summary>
    /// win, second and info keep the last UploadContestScore arguments so OnYes can send the same
    /// settlement again; info is also written into the player's rank entry.
    /// </summary>
    private bool win;
    private int second;
    private string info;

    private uploadScore callBack;

    /// <summary>
    /// isUpLoadSuccess is reset before ContestResult sets it, so cd_finished, which runs cd seconds
    /// later, picks between the callback and the retry dialog from this call's result.
    /// </summary>
    public void UploadContestScore(bool isWin, int scond, string info, uploadScore callBack)
    {
        this.upLoadCallBack = callBack;
        this.win = isWin;
        this.second = scond;
        this.info = info;

        UploadContestScorePostRequest tUp = new UploadContestScorePostRequest();
        tUp.win = isWin;
        tUp.ticket = this.selectType == MoneyType.Coin ? 1 : 2;
        tUp.info = info;
        Debug.Log(tUp.info);

        tUp.time = scond;

        isUpLoadSuccess = false;
        ContestResult(tUp);

        //开启一个等待操作
        UIConnecting connecting = UIManager.GetUI<UIConnecting>();
        connecting.Show("正在进行结算");
        //cd 3秒等待
        vp_Timer.In(cd, cd_finished);
    }

    /// <summary>
    /// Applies one contest outcome to the save. On a win the fee is charged and the condition's
    /// reward values are used; on a loss the opponent gains the computed win score and the player
    /// gets the fail values. The player's score is clamped at 0. At 1800 or above the leaderboard
    /// is rescored and resorted, which can reassign the player's rank. The streak and a random rank
    /// shift follow, and contestReward is filled last.
    /// </summary>
    private void ContestResult(UploadContestScorePostRequest tUp)
    {
        ContestSave tSave = Save.GetContestSave();
        //设置玩家历史分数
        currentPlayerScore = tSave.GetPlayerContestScore();

        // Computed for both outcomes because a loss hands this score to the opponent.
        m_WinAddScore = ContestGlobal.Instance.GetSelectContest().CalculateSuccessSocre(tUp.time);

        // MinusSpend(0.5f) charges half of spendCost, or uses one free entry instead.
        if (tUp.win)
        {
            //竞技费用收取
            ContestGlobal.Instance.MinusSpend(0.5f);

            playerAddScore = m_WinAddScore;
            playerAddCoin = ContestGlobal.Instance.GetSelectContest().rewardCoin;
            playerAddHonorCoin = ContestGlobal.Instance.GetSelectContest().rewardHonorCoin;

            //save 数据
            tSave.AddWinCount();
        }
        else
        {
            // contestEnemy must be set before a lost contest is settled.
            ContestGlobal.Instance.contestEnemy.score += m_WinAddScore;
            playerAddScore = ContestGlobal.Instance.GetSelectContest().failScore;
            playerAddCoin = ContestGlobal.Instance.GetSelectContest().failCoin;
            playerAddHonorCoin = ContestGlobal.Instance.GetSelectContest().failHonorCoin;
        }

        //设置玩家信息
        tSave.myContestRankInfo.info = this.info;
        tSave.myContestRankInfo.score += playerAddScore;

        //竞技处理：只对分数要求分数以上记录
        if (tSave.myContestRankInfo.score <= 0)
        {
            tSave.myContestRankInfo.score = 0;
        }

        //当竞技对手服务器没有数据，走本地排序流程
        isUpLoadSuccess = true;

        //隔离点更新
        if (tSave.myContestRankInfo.score >= 1800)
        {
            //初始化排行榜初始数据
            InitTopRankRacerScore();

            //排序
            DictionarySort(Save.GetRaceEnemySave().m_RaceEnemyDataDic, ref m_ContestRacerDataList);
        }

        if (contestReward == null)
        {
            contestReward = new UploadContestScorePostResponse();
        }

        // tRank holds the player's score, not the rank, so the 1500 and 1900 limits below are
        // score bands.
        int tRank = tSave.myContestRankInfo.score;
        if (tUp.win)
        {
            // ContinueWinCount is positive for a winning streak and negative for a losing one.
            // After two wins it is 2; a loss resets it to 0 and then decrements it to -1, and a
            // following win resets it to 0 and then raises it to 1.
            if (ContinueWinCount < 0)
                ContinueWinCount = 0;

            ContinueWinCount++;
            //设置排名波动
            if (tRank < 1500)
            {
                // A lower rank number is better. A win subtracts 10 to 19 under 1500 points and 2
                // or 3 from 1500 to 1899; at 1900 or more no random shift is applied.
                tSave.myContestRankInfo.rank -= UnityEngine.Random.Range(10, 20);
            }
            else if (tRank >= 1500 && tRank < 1900)
            {
                tSave.myContestRankInfo.rank -= UnityEngine.Random.Range(2, 4);
            }
        }
        else
        {
            if (ContinueWinCount > 0)
                ContinueWinCount = 0;

            ContinueWinCount--;
            //设置排名波动
            if (tRank < 1500)
            {
                // A loss adds 5 to 9 under 1500 points; Range(1, 2) always yields 1, so the 1500
                // to 1899 band always adds 1.
                tSave.myContestRankInfo.rank += UnityEngine.Random.Range(5, 10);
            }
            else if (tRank >= 1500 && tRank < 1900)
            {
                tSave.myContestRankInfo.rank += UnityEngine.Random.Range(1, 2);
            }
        }

        // contestReward is reused across calls, and only these four fields are overwritten.
        contestReward.score = playerAddScore;
        contestReward.honor = playerAddHonorCoin;
        contestReward.rank = tSave.myContestRankInfo.rank;
        contestReward.gold = playerAddCoin;
    }
    //竞技排序
    private void DictionarySort(Dictionary<string, EnemyGetRequest> dic, ref List<KeyValuePair<string, EnemyGetRequest>> tRacerList)
    {
        if (dic.Count > 0)
        {
            //取得字典中包含数据(分数) 遍历字典是线程不安全
            tRacerList = new List<KeyValuePair<string, EnemyGetRequest>>(dic);
            //排序
            tRacerList.Sort(delegate(KeyValuePair<string, EnemyGetRequest> s1, KeyValuePair<string, EnemyGetRequest> s2)
            {
                // Comparing s2 to s1 orders scores from highest to lowest.
                return s2.Value.score.CompareTo(s1.Value.score);
            }
            );

            ContestSave tSave = Save.GetContestSave();

            //玩家排名计算
            for (int i = 0; i < m_RacerRankCount; i++)
            {
                // The first of the top m_RacerRankCount entries whose score the player reaches
                // gives the rank. Example: with scores 2050, 1990 and 1950, a player score of 2000
                // stops at i = 1, giving rank 2, and the player is inserted before 1990. If no
                // entry qualifies, no player entry is added and the rank is left unchanged.
                if (tSave.myContestRankInfo.score >= tRacerList[i].Value.score)
                {
                    tSave.myContestRankInfo.rank = i + 1;

                    EnemyGetRequest tEnemy = new EnemyGetRequest();
                    PlayerObject tPlayer = PlayerManager.GetPlayer();
                    tEnemy.Init(0, 0, Save.GetCarData().selected, Save.GetPlayerData().name, tSave.myContestRankInfo.score);
                    // The key is the list count before insertion, so it differs from the keys
                    // copied from the dictionary.
                    KeyValuePair<string, EnemyGetRequest> tItem = new KeyValuePair<string, EnemyGetRequest>(tRacerList.Count.ToString(), tEnemy);
                    tRacerList.Insert(i, tItem);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Same ranking as DictionarySort, but it uses the unlimit save's score and only the top
    /// m_UnlimitRankCount entries.
    /// </summary>
    private void DictionarySort_Unlimit(Dictionary<string, EnemyGetRequest> dic, ref List<KeyValuePair<string, EnemyGetRequest>> tRacerList)
    {
        if (dic.Count > 0)
        {
            //取得字典中包含数据(分数) 遍历字典是线程不安全
            tRacerList = new List<KeyValuePair<string, EnemyGetRequest>>(dic);
            //排序
            tRacerList.Sort(delegate(KeyValuePair<string, EnemyGetRequest> s1, KeyValuePair<string, EnemyGetRequest> s2)
            {
                return s2.Value.score.CompareTo(s1.Value.score);
            }
            );

            UnlimitRankSave tSave = Save.GetUnlimitRankSave();

            //玩家排名计算
            for (int i = 0; i < m_UnlimitRankCount; i++)
            {
                if (tSave.myUnlimitRankInfo.score >= tRacerList[i].Value.score)
                {
                    tSave.myUnlimitRankInfo.rank = i + 1;

                    EnemyGetRequest tEnemy = new EnemyGetRequest();

                    tEnemy.Init(0, 0, Save.GetCarData().selected, Save.GetPlayerData().name, tSave.myUnlimitRankInfo.score);
                    KeyValuePair<string, EnemyGetRequest> tItem = new KeyValuePair<string, EnemyGetRequest>(tRacerList.Count.ToString(), tEnemy);
                    tRacerList.Insert(i, tItem);
                    break;
                }
            }
        }
    }
    #endregion
    //废弃
    private void ContestCallBack(httpReponceCode code, string obj)
    {
        if (code == httpReponceCode.success)
        {
            Message<UploadContestScorePostResponse> tMsgObj = JsonManager.StringToObject<Message<UploadContestScorePostResponse>>(obj);
            Debug.Log("上传竞技分数成功" + "\nMyScore:" + tMsgObj.data.score + "  MyRank:" + tMsgObj.data.rank + "  MyHonor:" + tMsgObj.data.honor);
            ContestGlobal.Instance.MinusSpend(0.5f);
            //save胜利日志数据
            contestReward = tMsgObj.data;

            ContestSave tSave = Save.GetContestSave();

            InitSettleScore(tMsgObj.data.score);

            tSave.myContestRankInfo.score = tMsgObj.data.score;
            tSave.myContestRankInfo.rank = tMsgObj.data.rank;
            tSave.myContestRankInfo.info = info;

            tSave.AddWinCount();

            Save.GetPackData().honorCoin += tMsgObj.data.honor;

            isUpLoadSuccess = true;
        }
        else
        {
            Debug.Log("上传竞技分数失败");
            isUpLoadSuccess = false;
        }
    }

    /// <summary>
    /// Set from the save before the outcome is applied, so GetPlayerContestScore reports the score
    /// the player had going into the contest.
    /// </summary>
    public int currentPlayerScore;
    public int playerAddScore;
    public int playerAddCoin;
    public int playerAddHonorCoin;

    public int m_WinAddScore;

    //初始化结算数据
    private void InitSettleScore(int resultScore)
    {
        ContestSave tSave = Save.GetContestSave();

        currentPlayerScore = tSave.GetPlayerContestScore();
        playerAddScore = resultScore - currentPlayerScore;
    }

    /// <summary>
    /// Runs once per upload through vp_Timer. It closes the connecting panel, then either hands
    /// contestReward to the stored callback or asks whether to retry or quit.
    /// </summary>
    private void cd_finished()
    {
        Debug.Log("cd_finished:================================: " + Time.time);
        UIConnecting tConnecting = UIManager.GetUI<UIConnecting>();
        tConnecting.OnPopOut();

        if (isUpLoadSuccess)
        {
            upLoadCallBack(contestReward);
        }
        else
        {
            UIManager.GetUI<UIDialog>().Show("确定", "退出场景", "上传竞技分数失败,是否重新连接", OnYes, OnNo);
        }
    }

    /// <summary>
    /// 得到玩家全局竞技分数
    /// </summary>
    /// <returns></returns>
    public int GetPlayerContestScore()
    {
        return currentPlayerScore;
    }

    void OnYes()
    {
        // Runs UploadContestScore again with the stored arguments, which goes through
        // ContestResult once more.
        UploadContestScore(win, second, info, upLoadCallBack);
        Debug.Log("重新上传");
    }

    void OnNo()
    {
        Debug.Log("退出场景");
        // Leaves the scene through the pause menu's Quit.
        UIManager.GetUI<PauseMenu>().Quit();
    }

    /// <summary>
    /// Charges the selected contest's fee, scaled by percent, in the matching currency. While a
    /// free entry remains, one free entry is used instead and nothing is charged.
    /// </summary>
    public void MinusSpend(float percent = 0.5f)
    {
        // The cast truncates: a spendCost of 15 at 0.5 charges 7.
        int spend = (int)(this.GetSelectContest().spendCost * percent);
        // GetFreeCount first runs the save's daily reset, so the counts may be refilled here.
        int freeCount = Save.GetContestSave().GetFreeCount(selectType);

        if (selectType == MoneyType.Coin)
        {
            if (freeCount < 1)
            {
                Save.GetPackData().CoinCount -= spend;
                Debug.Log("spend=" + spend);
                Main.LostCurrentAndCoin("金币竞技赛", MoneyType.Coin, spend);
                Main.SetConsumeTimes("金币竞技赛");
            }
            else
            {
                Save.GetContestSave().MinusFreeCount(selectType);
            }
        }
        if (selectType == MoneyType.Diamond)
        {
            if (freeCount < 1)
            {
                Save.GetPackData().DiamondCount -= spend;
                Debug.Log("spend=" + spend);
                Main.LostCurrentAndCoin("钻石挑战赛", MoneyType.Diamond, spend);
                Main.SetConsumeTimes("钻石挑战赛");
            }
            else
            {
                Save.GetContestSave().MinusFreeCount(selectType);
            }
        }

    }
}

/// <summary>
/// Contest settings for one currency, deserialized from JSON config.
/// </summary>
public class ContestCondition
{
    public int spendCost;
    public int freeCount;
    //竞技奖励:普通
    public int rewardCoin;
    public int rewardHonorCoin;
    public int rewardScore;
    //竞技失败奖励
    public int failCoin;
    public int failHonorCoin;
    public int failScore;
    //连续胜利奖励
    public int winCountOfReward;
    public int winReward;

    //基础算法
    public int CalculateSuccessSocre(int second)
    {
        // Scales rewardScore by finish time in seconds. The factor (120 - second) / 60 is clamped
        // to 0.5..1, so 60 seconds or less gives the full score and 90 or more gives half.
        // Example: rewardScore 100 at 75 seconds gives a factor of 0.75, so 75, plus a random 1 to
        // 9, for 76 to 84.
        float tScoreOffset = 0;

        tScoreOffset = (120 - second) / 60f;

        float tOffset = Mathf.Max(0.5f, tScoreOffset);

        tOffset = Mathf.Min(1.0f, tOffset);

        int tResult = (int)(rewardScore * tOffset) + UnityEngine.Random.Range(1, 10);

        return tResult;
    }

}

public class ContestWinCondition
{
    public int winCount;
    public int rewardItemId;
    public int rewardItemCount;
}
