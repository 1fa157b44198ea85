/*
 * Shows the honour coin exchange store and two win-count reward panels. The store is loaded once
 * in OnLoad and refreshes the coin label after each successful deal. The first OnEnable parses the
 * three-win and five-win conditions from config JSON, sets up both panels and binds Accept, which
 * grants the item and refreshes both panels.
 */
using UnityEngine;

public class JinJiShop : UIBase
{
    public UIStoreBase store;
    public UILabel scoreLabel;

    public JinJiShopWinReward fiveReward;
    public JinJiShopWinReward threeReward;

    private bool cache = false;

    public override void OnLoad()
    {
        base.OnLoad();

        store.OnLoad();
        store.Load(StoreSystem.analysis.jinfens);
        store.dealSuccess += OnPurchased;
    }

    void OnPurchased(bool result, int id,int way)
    {
        // A failed deal is reported as too few honour coins.
        if(!result)
        {
            UINotify.Show("兑换的荣誉币不够!");
        }
        else 
        {
            RefleshHonorCoins();
        }
    }

    public void RefleshHonorCoins()
    {
        scoreLabel.text =Save.GetPackData().honorCoin.ToString();
    }

    void OnEnable()
    {
        scoreLabel.text = "";
        scoreLabel.text = Save.GetPackData().honorCoin.ToString();
        //初始化第一次进入使用
        if (!cache)
        {
            InitWinReward();

            cache = true;
        }
    }

    void BindDelegate()
    {
        threeReward.acceptDelegate = Accept;
        fiveReward.acceptDelegate = Accept;
    }

    private void InitWinReward()
    {
        ContestWinCondition threeCondition = JsonManager.StringToObject<ContestWinCondition>(Config.ContestThreeWinConditionJson);
        ContestWinCondition fiveCondition = JsonManager.StringToObject<ContestWinCondition>(Config.ContestFiveWinConditionJson);
        threeReward.InitReward(ContestShopWinReward.three, threeCondition);
        fiveReward.InitReward(ContestShopWinReward.five, fiveCondition);
        BindDelegate();
    }

    private void Accept(ContestWinCondition condition)
    {
        Debug.Log("领取奖励");
        UIGlobal.OwnPropDirect(condition.rewardItemId, condition.rewardItemCount, true, "竞技获胜次数达标奖励");
        fiveReward.Reflesh();
        threeReward.Reflesh();
    }
}
