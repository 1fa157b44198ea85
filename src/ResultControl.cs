/*
 * Handles the end-of-race result. The level reward event becomes a RewardInfo, its props and coins
 * are granted, and an AccountInfo event carries it on to Passed. Passed shows the race screen and
 * picks a present by level type. The instance comes from the scene, or from the ResultControl
 * asset on first use. Static helpers leave the race, destroy the settle panels and jump to other
 * screens, and GetData serves fail entries parsed from config on demand.
 */
using UnityEngine;

/// <summary>
/// 收集奖励的表现
/// </summary>
public class ResultControl : MonoBehaviour 
{
    static ResultControl mInstance;
    public static ResultControl instance
    {
        get
        {
            // Looks in the scene first; loading the asset is only the fallback when none exists
            // there.
            if (mInstance == null)
                mInstance = FindObjectOfType<ResultControl>();

            if (mInstance == null)
            {
                mInstance = AssetManager.LoadRightNow("ResultControl").CreateGameObject().GetComponent<ResultControl>();
            }

            return mInstance;
        }
    }

    public NormalResultPresent normal;
    public UnlimitResultPresent unlimit;
    public JinjiResultPresent jinji;
    ResultPresentBase present;

    FailEntry[] datas;
    public GameObject mask;
    

    void Start()
    {
        EventManager.RegisterEvent(EventKey.AccountInfo, Passed);
        EventManager.RegisterEvent(EventKey.GKReward, Account);
    }

    /// <summary>
    /// The level's reward (Reward.DoReward: cup, base coins, props, grade text) becomes the
    /// RewardInfo that the result presents, with the coins picked up in the race.
    /// </summary>
    void Account(params object[] pArgs)
    {
        RewardInfo info = new RewardInfo();
        // The argument order is level, base coins, prop dictionary, then result text. The casts
        // throw if a sender passes other types.
        info.RewardLevel = (GKRewardLevel)pArgs[0];
        info.CoinBase = (int)pArgs[1];
        info.PropDict = (System.Collections.Generic.Dictionary<int, int>)pArgs[2];
        info.result = (string)pArgs[3];
        // Race pickups are read from PackManager.Coin at the moment the reward arrives.
        info.CoinGather = PackManager.Coin;
        foreach (var kv in info.PropDict)
            UIGlobal.OwnSingleProp(kv.Key, kv.Value, "关卡奖励");
        // One coin grant covers both parts; for example, 100 base plus 35 picked up grants 135.
        UIGlobal.OwnSingleProp(RewardPresent.CoinProp, info.CoinBase + info.CoinGather, "关卡奖励");
        EventManager.TriggerEvent(EventKey.AccountInfo, false, info);
    }

    void Passed(params object[] pArgs)
    {        
		UIChange.DirectShow("Game");

        RewardInfo info = pArgs[0] as RewardInfo;

		// Endless levels use unlimit, Race levels use jinji, and every other type uses normal.
		switch(RaceLevel.Need.gk.gkType)
		{
			case GKType.Endless:
				present = unlimit;
				break;
			case GKType.Race:
				present = jinji;
				break;
			default:
				present = normal;
				break;
		}

		// present is kept so that Finish and JumpToUIInTutorial act on the same present.
		present.Play (info);
    }

	void Update () 
	{
	}

    public void Finish()
    {
        // present stays null until Passed runs, so calling Finish before that throws.
        present.Finish();
        // The race screen that Passed shows is hidden on leaving, as the pause menu's quit does.
        UIChange.DirectShow("Game", false);
        UIChange.instance.LeaveRace();
		// it is the point when race end, play the bg music any more.
		AudioManager.Instance.StopAll();
		AudioManager.Instance.PlayAudio(Config.BgMusic, -1.0f);
    }

    public void ShowRevive(string failReason, int pt, int price, string des = "")
    {
        UIRevive revive = UIManager.GetUI<UIRevive>();
        revive.Show((MoneyType)pt, price, failReason,des);

    }

    public void JumpToUIInTutorial(string uiName)
    {
        // Only the normal present supports the jump tutorial; for other types this call does
        // nothing.
        NormalResultPresent normalResult = present as NormalResultPresent;
        if (normalResult != null)
        {            
            normalResult.PlayJumpTutorial(uiName);
        }
    }

    #region 剧情在比赛结束后
    bool isGameAfterStory = false;
    public void GameAfterStory()
    {
        isGameAfterStory = true;
        int seleted = Save.GetCarData().selected;
    }
    #endregion

    #region 关卡相关
    public static void LeaveRace()
    {
        // The present finishes before the settle panels are destroyed.
        instance.Finish();
        Destroy();
    }

    /// <summary>
    /// 销毁结算界面
    /// </summary>
    public static void Destroy()
    {
        UIGlobal.Destroy<UISettleSuccess>();
        UIGlobal.Destroy<UISettleFail>();
        UIGlobal.Destroy<UnlimitSettle>();
        UIGlobal.Destroy<JinJiSettle>();
    }
    #endregion

    public static void ToMap()
    {		
		UIChange.instance.JumpTo("Chapters");
    }

    public static void ToMain()
    {     
        UIChange.instance.JumpTo("Main");
    }

    public static void ToDriver()
    {
		UIChange.instance.JumpTo("Girl");
    }

	public static void ToCarShop()
	{
		UIChange.instance.JumpTo("CarShop");
	}

    public FailEntry GetData(int id)
    {
        // Parsed on the first call and kept for later calls.
        if (datas == null)
            datas = JsonManager.StringToObjects<FailEntry>(Config.FailEntrys);

        for (int i = 0; i < datas.Length; i++)
        {
            if (datas[i].uiID == id)
                return datas[i];
        }
        // An unknown id returns null, and FailEntryControl skips such entries.
        return null;
    }

}
