/*
 * Revive offer shown when a race is failed. It shows the cost and the reason, then counts down
 * reviveDuration seconds while the game is paused; the countdown running out counts as a refusal.
 * OnYes pauses the countdown and bills the cost, with OnRevived as the result callback. OnRevived
 * handles endless and normal modes. A success records the spend and revives. A failure moves on to
 * the die-item offer, or tells GKManager there is no revive.
 */
using UnityEngine;

public class UIRevive : PopupBase {

    public UILabel lbReason;
    public UILabel lbExtra;
    public UILabel lbNum;
    public TextCd cd;
    public Cost cost;

    public int reviveDuration = 5;

    public void Show(MoneyType pt, int price, string reason = "", string extra = "")
    {
        
        cost.Show(pt, price);
        lbReason.text = reason;
        lbExtra.text = extra;
		OnPopIn();
       
    }

    public override void OnHide()
    {
        OnPopOut();
      
        base.OnHide();
    }

    public override void LoseFocus(bool value)
    {
        base.LoseFocus(value);
        // The countdown pauses while another popup holds focus.
        cd.Pause(value);
    }

    public override void OnLoad()
    {
        base.OnLoad();
        // The countdown is created here, so Show, OnShow and Update need OnLoad to have run first.
        cd = new TextCd(lbNum, Vector3.one * 1.3f, Vector3.one);
        cd.finished += OnNo;
    }

    public virtual void OnYes()
    {
        cd.Pause(true);

        Bill.instance.Cost(cost.type, cost.count, OnRevived, Config.ReviveBillID);
    }

    public virtual void OnNo()
    {
        OnRevived(false ,null);
    }

    public override void OnShow()
    {
        base.OnShow();
        cd.Play(reviveDuration);
        // Pausing the game here is undone in OnDisable.
        UIGlobal.Pause(true, true);
    }

    void OnEnable()
    {
        Tutorial.instance.Enter(this);
    }

    protected virtual void OnDisable()
    {        
        UIGlobal.Pause(false, true);
        Tutorial.instance.Leave(this);
    }

    void Update()
    {
        cd.Update();
    }

    void OnRevived(bool isSuccess,object[] paras)
    {
        // In a special section the result is ignored and the popup stays open.
        if (SectionMgr.inSpecial) 
        {
            Debug.LogError("In special can not revived");
            return;
        }
        UIQuickPayment UIquickpayment = UIManager.GetUI<UIQuickPayment>();
        switch (UIGame.gt)
        {
            case GameType.Infinite:
                if (isSuccess)
                {
                    #region 统计相关
                    Main.LostCurrentAndCoin("无尽赛复活",cost.type, cost.count);
                    #endregion 
                    ItemManager.Instance.UseDieItem();
                    OnPopOut();

                }
                else
                {
                    OnPopOut();
                    // While quick payment is showing, the die-item step waits. Otherwise the index
                    // advances and the item offer shows, unless a die sprint is on.
                    if (!UIquickpayment.InShowing())
                    {
                        ItemManager.Instance.DieItemInex += 1;
                        if (ItemManager.Instance.IsDieSprint)
                            return;
                        ItemManager.Instance.ShowDieItem();
                    }

                }
                break;
            case GameType.Normal:
                if (isSuccess)
                {					
					string idName = string.Empty;
					if(GKManager.CurGKObject().gkType == GKType.elude)
						idName = "躲避赛复活";
					else if(GKManager.CurGKObject().gkType == GKType.destroy)
						idName = "摧毁赛复活";
					else if(GKManager.CurGKObject().gkType == GKType.destroy)
						idName = "Boss战复活";
					else
						idName = "其他赛事:"+GKManager.CurGKObject().gkType+"复活";
					Main.LostCurrentAndCoin(idName,cost.type, cost.count);
					Main.SetConsumeTimes(idName);
                    GKManager.SetRevive(isSuccess);
					#region 自己统计
					UIseLoader.SendTongJi("use_Revive");
					#endregion
                }
                else
                {
                    // While quick payment is showing, the revive decision stays pending and the
                    // popup stays open.
                    if (!UIquickpayment.InShowing())
                        GKManager.SetRevive(false);
                         
                }
                if (!UIquickpayment.InShowing())
                {
                     OnPopOut();                   
                }
                break;
        }
    }

}
