/*
 * Drives one win-count reward panel in the arena shop, either the three-win or the five-win one.
 * Reflesh compares the saved contest win count with the panel's condition and shows either
 * progress or a claim button. The three-win panel checks the save's coin flag and the five-win
 * panel its diamond flag, which blocks a second claim. A click on a claimable panel calls the
 * bound acceptDelegate, sets that flag and refreshes.
 */
using UnityEngine;

public delegate void ContestWinReward(ContestWinCondition condition);
public enum ContestShopWinReward
{
    three,
    five,
}
public class JinJiShopWinReward : MonoBehaviour {
    //胜利达成情况
    public GameObject conditionGo;
    //领取
    public UILabel acceptGo;
    public UILabel conditionLabel;
    //奖励物品与数量
    public UILabel rewardCountLabel;
    //按钮代理
    public ContestWinReward acceptDelegate;
    public UISprite itemSprite;

    public GameObject Tips;

    private ContestShopWinReward rewardType;
    private ContestWinCondition condition;
    bool cache;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void InitReward(ContestShopWinReward type, ContestWinCondition win)
    {
        rewardType = type;
        condition = win;
        Reflesh();
        // cache is set only after condition exists, so OnEnable refreshes only then; Reflesh reads
        // condition.winCount and would fail on null.
        cache = true;
    }

    void OnEnable()
    {
        if (cache)
        {
            Reflesh();
        }
    }

    /// <summary>
    /// Set only by Reflesh and cleared by OnClick; it decides whether a click claims.
    /// </summary>
    bool canAccept = false;

    public void Reflesh()
    {
        canAccept = false;
        ContestSave save = Save.GetContestSave();
        // Shows progress as wins over target, for example "2/3"; 2 is below 3, so the progress
        // panel is shown instead of the claim button.
        conditionLabel.text = save.GetWinCount() + "/" + condition.winCount;
        if (save.GetWinCount() >= condition.winCount)
        {
            
            Tips.gameObject.SetActive(false);
            conditionGo.SetActive(false);
            acceptGo.gameObject.SetActive(true);
            canAccept = true;
            if (rewardType == ContestShopWinReward.three)
            {
                if (!save.isGetCoin)
                {
                    Tips.gameObject.SetActive(true);
                    acceptGo.text = "点击领取";
                }
                else
                {
                    acceptGo.text = "本日奖励已领取";
                    canAccept = false;
                }
            }
            else
            {
                if (!save.isGetDiamond)
                {
                    Tips.gameObject.SetActive(true);
                    acceptGo.text = "点击领取";
                }
                else
                {
                    acceptGo.text = "本日奖励已领取";
                    canAccept = false;
                }
            }
        }
        else
        {
            canAccept = false;
            conditionGo.SetActive(true);
            acceptGo.gameObject.SetActive(false);
            Tips.gameObject.SetActive(false);
        }
        UIGlobal.SetPropFace(itemSprite, condition.rewardItemId, null);
        rewardCountLabel.text = CsvTable<Prop>.GetRow(condition.rewardItemId).Name + "x" + condition.rewardItemCount;
    }

    void OnClick()
    {
        if (canAccept)
        {
            Debug.Log("领取奖励");
            canAccept = false;
            acceptDelegate.Invoke(condition);
            if (rewardType == ContestShopWinReward.three)
            {
                Save.GetContestSave().isGetCoin = true;
            }
            else
            {
                Save.GetContestSave().isGetDiamond = true;
            }
            // Accept refreshed both panels before the flag above was set, so this refresh is what
            // shows the claimed state.
            Reflesh();
        }
        else
        {
            // When nothing can be claimed, the shortage notice appears only if the reward is
            // unclaimed; a panel that was already claimed ignores the click.
            if (rewardType == ContestShopWinReward.three)
            {
                if (!Save.GetContestSave().isGetCoin)
                {
                    UINotify.Show("胜利次数不足！");
                }
            }
            else
            {
                if (!Save.GetContestSave().isGetDiamond)
                {
                    UINotify.Show("胜利次数不足！");
                }
            }
        }
        
    }
}
