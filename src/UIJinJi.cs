/*
 * Contest entry screen with a diamond entry and a coin entry: choosing either loads the race setup
 * and switches to the Ready screen. Each time it is enabled it reinitializes both entries from
 * config, registers with the tutorial, and refreshes the tip marker on the shop button.
 */
using UnityEngine;

public class UIJinJi : UIBase
{
	public JinJiEntry diamond;
	public JinJiEntry coin;
	private JinJiEntry entry;
	public UIButton enterShop;
	private bool isCached = false;
	public GameObject m_LBBottomDesc;
	public override void OnLoad()
	{
		base.OnLoad();
		this.diamond.enter += Enter;
		this.coin.enter += Enter;
	}

	private void Enter(JinJiEntry entry)
	{
		// Enter does not use which entry fired; both lead to the same race setup.
		RaceLevel.Need.Load(3002);
		PlayerInfo.Use(GameType.JinJi, -1, 1);
		UIChange.instance.ChangeTo("Ready");
	}

    void Start()
    {
        // When it is not assigned in the scene, the bottom description is looked up by path and
        // hidden.
        if (m_LBBottomDesc == null)
        {
            m_LBBottomDesc = transform.Find("bottom/describe").gameObject;
            m_LBBottomDesc.SetActive(false);
        }
        EventDelegate.Add(enterShop.onClick, EnterShop);
    }

	private void OnEnable()
	{
		if (!this.isCached)
		{
			// The parsed conditions are stored globally only once; later enables just reinitialize
			// the entries.
			ContestGlobal.Instance.diamondCondition = JsonManager.StringToObject<ContestCondition>(Config.JinJiDiamondPeiZhi);
			ContestGlobal.Instance.coinCondition = JsonManager.StringToObject<ContestCondition>(Config.JinJiCoinPeiZhi);
			this.isCached = true;
		}
		this.diamond.Init(Config.JinJiDiamondPeiZhi);
		this.coin.Init(Config.JinJiCoinPeiZhi);
        Tutorial.instance.Enter(this);
        ShowTips();
	}

    void OnDisable()
    {
        Tutorial.instance.Leave(this);
    }

    public void EnterShop()
    {
        UIChange.instance.ChangeTo("JinJiShop");
    }

    public void ShowTips()
    {
        Transform tips = enterShop.transform.FindChild("Tips");
        if (canShowTips())
        {
            tips.gameObject.SetActive(true);
        }
        else
        {
            tips.gameObject.SetActive(false);
        }
    }

    public bool canShowTips()
    {
        // Each flag stays true unless its win threshold is reached and its reward is already
        // taken, so the tip hides only when both thresholds are reached and both rewards have been
        // collected.
        bool isDiamondTips = true;
        bool isCoinTips = true;
        ContestWinCondition threeWin = JsonManager.StringToObject<ContestWinCondition>(Config.ContestThreeWinConditionJson);
        ContestWinCondition fiveWin = JsonManager.StringToObject<ContestWinCondition>(Config.ContestFiveWinConditionJson);
        ContestSave contestSave = Save.GetContestSave();
        if (contestSave.GetWinCount() >= fiveWin.winCount)
        {
            if (!contestSave.isGetDiamond)
            {
                isDiamondTips = true;
            }
            else
            {
                isDiamondTips = false;
            }
        }
        if (contestSave.GetWinCount() >= threeWin.winCount)
        {
            if (!contestSave.isGetCoin)
            {
                isCoinTips = true;
            }
            else
            {
                isCoinTips = false;
            }
        }
        if (isDiamondTips || isCoinTips)
            return true;
        return false;
    }
}
