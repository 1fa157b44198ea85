using UnityEngine;

/// <summary>
/// 带有蓄力条的技能按钮
/// </summary>
public abstract class BarBuffBtn : MonoBehaviour
{
    /// <summary>
    /// 技能蓄力条
    /// </summary>
    public UISprite bar;

    /// <summary>
    /// 技能图标
    /// </summary>
    public UISprite icon;

    /// <summary>
    /// 技能btn
    /// </summary>
    public UIButton btn;

    /// <summary>
    /// 显示技能首次的图标
    /// </summary>
    public string iconName;

    /// <summary>
    /// 技能名称
    /// </summary>
    public string buffName;

    /// <summary>
    /// 支付技能花费
    /// </summary>
    [HideInInspector]
    protected Fee fee;

    protected abstract void UseBuff();

    protected virtual void OnEnable()
    {
        // Registered on every enable and removed on disable so the click never fires UseBuff
        // twice.
        EventDelegate.Add(btn.onClick, UseBuff);
        icon.spriteName = iconName;
        icon.MakePixelPerfect();
    }

    protected virtual void OnDisable()
    {
        EventDelegate.Remove(btn.onClick, UseBuff);
    }

    /// <summary>
    /// 购买需要付费的技能，充满技能条
    /// </summary>
    /// <param name="fee"></param>
    protected void PayForFill(Fee fee)
    {
        // The game is paused while the purchase dialog is open and resumed by either Cancel or a
        // successful purchase.
        UIGlobal.Pause(true, true);
        string txt = string.Format("是否花费{0}充满{1}", UIGlobal.GetCostTxt(fee), buffName);
        // The fee is kept so OnPurchasing and PurchaseCallback charge and log the same amount.
        this.fee = fee;
        UIManager.GetUI<UIDialog>(true).Show("立即购买", "取消", txt, OnPurchasing, ContinuePlay);
    }

    /// <summary>
    /// 执行购买
    /// </summary>
    private void OnPurchasing()
    {
        Bill.instance.Cost(fee, PurchaseCallback, 0, true);
    }

    /// <summary>
    /// 继续游戏
    /// </summary>
    private void ContinuePlay()
    {
        UIGlobal.Pause(false, true);
    }

    /// <summary>
    /// 花费金币回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="paras"></param>
    protected virtual void PurchaseCallback(bool isSuccess, object[] paras)
    {
        // On failure the game stays paused; resuming then depends on the dialog's cancel path.
        if (isSuccess)
        {
            UIGlobal.Pause(false, true);
            
            string name = buffName + "购买";
            Main.LostCurrentAndCoin(name, (MoneyType)fee.type, fee.count);
              Main.SetConsumeTimes(name);
        }
    }
}
