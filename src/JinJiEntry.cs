/*
 * One contest entry button per currency. Init reads a ContestCondition from JSON and shows its
 * rewards and cost. A click checks that the cost can be paid, then notifies enter subscribers and
 * selects this currency for settlement.
 */
using UnityEngine;
using System;

public class JinJiEntry : MonoBehaviour {
    public MoneyType spendType;

    //竞技奖励
    public UILabel rewardCoin;
    public UILabel rewardHonorCoin;
    public UILabel rewardScore;

    //竞技费用
    public UIButton btnPlay;
    //竞技消费
    public UILabel spendLabel;
    public int spendCost;

    private ContestCondition conditon;
    private Action<JinJiEntry> onEnter;
    public event Action<JinJiEntry> enter
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add { onEnter += value; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove { onEnter -= value; }
    }

    public void Init(string json)
    {
        conditon = JsonManager.StringToObject<ContestCondition>(json);
        rewardCoin.text = conditon.rewardCoin.ToString();
        rewardHonorCoin.text = conditon.rewardHonorCoin.ToString();
        rewardScore.text = conditon.rewardScore.ToString();
        RefleshSpendInfo();
    }

    // Use this for initialization
    void Start()
    {
        EventDelegate.Add(btnPlay.onClick, OnCheck);
    }

    private void RefleshSpendInfo()
    {
        int freeCount = Save.GetContestSave().GetFreeCount(spendType);
        // With a free entry left, the cost is 0. The label is refreshed only in Init, so it shows
        // the free counts from that moment.
        if (freeCount >= 1)
        {
            spendLabel.text = "本次免费";
            this.spendCost = 0;
        }else
        {
            spendLabel.text = conditon.spendCost.ToString();
            this.spendCost = conditon.spendCost;
        }
    }

    void OnEnable()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnCheck()
    {
        bool canUnlock = false;
        // CheckCost reports through canUnlock whether spendCost of spendType can be paid.
        Save.GetPackData().CheckCost(spendType,spendCost, out canUnlock, true);

        if (canUnlock)
        {
            // Subscribers run before SetSelectContest, so they still see the previous selection.
            onEnter(this);
            ContestGlobal.Instance.SetSelectContest(spendType);
        }
    }
}
