/*
 * Builds the contest or unlimited-mode leaderboard from racer lists kept by ContestGlobal, stores
 * the rows in the matching save, then hands them to the base billboard, whose manager creates a
 * ContestBar per row through manager_setContent. OnEnable clears the manager, picks the list by
 * modelBillboard, and in contest mode shows the player's own rank and score. A network path also
 * exists: Net_get_contestRank requests ranks behind a loading indicator, and its callback stores
 * the reply and fills the board or offers a retry button.
 */
using System.Collections.Generic;
using UnityEngine;

public class ContestBillboard : BillboardBase
{
    public const int ModeContest = 0; //赛季排行
    public const int ModeUnlimit = 1; //无限模式排行


	public GameObject loading;
	public BillboardButton billBtn;

	public GameObject panel;

	public UILabel myScore;
	public UILabel myRank;

    /// <summary>
    /// Must be ModeContest or ModeUnlimit; it is copied into each row's modeScore, so ContestBar
    /// picks its score prefix from it.
    /// </summary>
    public int modelBillboard;  //0 赛季排行 1 无限模式

	void Start () {
	    
	}

    protected override void Add(RankGetResponce[] datas, bool isReplace)
    {
        AddContestBillBoard<ContestBoardData>(manager,datas, isReplace);
    }

    void UnlimitAdd(RankGetResponce[] datas, bool isReplace)
    {
        AddUnlimitBillBoard<ContestBoardData>(manager, datas, isReplace);
    }

    protected override void manager_setContent(GameObject barObj, EndlessData data)
	{
		ContestBoardData kind = data as ContestBoardData;
		if (kind != null)
		{
			ContestBar objBar = barObj.GetComponent<ContestBar>();
		    kind.modeScore = modelBillboard;
			objBar.Load(data.no, kind);
		}
	}
    protected override void OnEnable()
    {

        manager.Clean_data();

        if (modelBillboard == ModeContest)
        {
            Get_contestRank();
        }

        else if (modelBillboard == ModeUnlimit)
        {
            GetUnlimitContentRank();
        }
        

		if (modelBillboard == ModeContest)
		{
			// A zero rank or score is treated as unset and replaced by 200 and 100, which are
			// written back to the save, so a fresh save shows rank 200 and score 100.
			int myrank = Save.GetContestSave().myContestRankInfo.rank;
			int myScoreNum = Save.GetContestSave().myContestRankInfo.score;

			if (myrank==0)
			{
				myrank =Save.GetContestSave().myContestRankInfo.rank = 200;
			}
			if (myScoreNum == 0)
			{
				myScoreNum = Save.GetContestSave().myContestRankInfo.score = 100;
			}
			if (myRank)
			{
				myRank.text = myrank.ToString();
			}
			if (myScore)
			{
				myScore.text = myScoreNum.ToString();
			}
		}
		else if (modelBillboard == ModeUnlimit)
		{
		}


    }


	void Net_get_contestRank()
	{
        ContestGlobal.Instance.NetGetContestRank(GetContestRankCallBack);
        
		loading.SetActive(true);
		billBtn.gameObject.SetActive(false);
	}
	

	void Get_contestRank()
	{
	    List<RankGetResponce> list = new List<RankGetResponce>();
        List<KeyValuePair<string, EnemyGetRequest>> rankkvs = ContestGlobal.Instance.GetContestRacerDataList();
        // Assumes the racer list holds at least m_RacerRankCount entries; positions are 1-based.
        for (int i = 0; i < ContestGlobal.m_RacerRankCount; i++)
        {
            var r = new RankGetResponce();
            r.Init(rankkvs[i].Value, i + 1);
            list.Add(r);
        }

        ContestSave save = Save.GetContestSave();
        save.SetContestList(list);

        Add_contest_data();
	}

    void GetUnlimitContentRank()
    {
       
        List<RankGetResponce> list = new List<RankGetResponce>();
        List<KeyValuePair<string, EnemyGetRequest>> rankkvs = ContestGlobal.Instance.GetUnlimitRacerDataList();
        bool isMe = false;
        var save = Save.GetUnlimitRankSave();
        for (int i = 0; i < ContestGlobal.m_UnlimitRankCount; i++)
        {
            var r = new RankGetResponce();

            // The first racer whose score is at or below the player's unlimited score is
            // initialised with isMe true; later entries are not. E.g. scores 900, 700, 500 with my
            // score 700 mark the second entry.
            if (!isMe)
            {
                if (save.myUnlimitRankInfo.score >= rankkvs[i].Value.score)
                {
                    isMe = true;
                    r.Init(rankkvs[i].Value, i + 1, isMe);
                }
                else
                {
                    r.Init(rankkvs[i].Value, i + 1);
                }
            }
            else
            {
                r.Init(rankkvs[i].Value, i + 1);
            }
            
            
            list.Add(r);
        }

        UnlimitRankSave rankSave = Save.GetUnlimitRankSave();
        rankSave.SetUnlimitList(list);

        Add_Unlimit_data();

    }
    void Add_contest_data()
    {
        
        ContestSave save = Save.GetContestSave();
        Add(save.GetContestList().ToArray(), true);
    }

    void Add_Unlimit_data()
    {

        UnlimitRankSave save = Save.GetUnlimitRankSave();
        UnlimitAdd(save.GetUnlimitRankList().ToArray(), true);
    }

	/// <summary>
	/// On failure the button reruns Net_get_contestRank, which shows the loading indicator again.
	/// </summary>
	void GetContestRankCallBack(httpReponceCode code, string obj)
	{
		loading.SetActive(false);
		if (code == httpReponceCode.success)
		{
		    Debug.Log("获取竞技排行榜成功");
			Message<List<RankGetResponce>> mes = JsonManager.StringToObject<Message<List<RankGetResponce>>>(obj);
            ContestSave save = Save.GetContestSave();
            save.SetContestList(mes.data);
            Add_contest_data();

		}
		else
		{
            Debug.Log("获取竞技排行榜失败");
			billBtn.ShowBtn("网络连接失败，点击重新加载",Net_get_contestRank);
		}
	}

    void OnGUI()
    {
    }
}
