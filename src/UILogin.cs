/*
 * Daily sign-in over a seven-day cycle. LoginSave keeps the last claimed day, a claim count and
 * the date of the last claim as a string. UpdateLoginReward compares that date with the current
 * time to decide whether a new day can be claimed, and it stores the result in the shared
 * loginReward. UILogin's OnShow builds the reward grid once, then passes that day and flag to
 * UISignReward.Check. RefreshSignRewardStatus sets the sign-in marker on the main screen.
 */
using UnityEngine;
using System;

/// <summary>
/// 登陆获得奖励显示
/// </summary>
public class LoginSave : SaveBase 
{
    //登录相关数据保存
    public int curDay;//当前签到的日期

    public int signDays;//累计登陆的天数

    public string lastQuit;//最后一次退出的时间(只要一个Day数据就可以)
    
    public int gongGaoVer=-1;//公告版本号

    /// <summary>
    /// UISignReward calls this once per claim, so signDays counts claims, not calendar days.
    /// </summary>
    public void Update() 
    {
        signDays++;
    }
}
/// <summary>
/// 单项奖励数据
/// </summary>
public class SignRewardData : SaveBase {
    public int uid;//服务器分配的奖励序号Id--->客户端上传的时候，取其Id 然后进行处 而玩家的实际等级就比较难以分析了
    public int lottery;//客户端的程序策划Id
    public int day;//依据 day来判断是不是连续的。
    public bool get;//是否领取
}

/// <summary>
/// VIP状态显示
/// </summary>
[Serializable]
public class VipStatus
{
    public UISprite img;
    public UILabel intro;

    public virtual void Update()
    {
    }
}

/// <summary>
/// 签到界面的VIP状态显示
/// </summary>
[Serializable]
public class LoginVip : VipStatus
{
    public override void Update()
    {
        base.Update();
        bool isVip = VipSystem.isVipNow;
        // The badge and text switch on VipSystem.isVipNow each time the popup is shown.
        img.spriteName = isVip ? "VIP_On" : "VIP";
        if (isVip)
        {
            intro.text = "你已成为VIP，享专属奖励加成！";
        }
        else
        {
            intro.text = "成为VIP后即可享受奖励加成！";
        }
    }
}

/// <summary>
/// 签到奖励为客户端固定奖励
/// </summary>
public class UILogin : UIPopup 
{
    public UISignReward signReward;
    public LoginVip vipSign;

    private bool isCached; 

    public override void OnLoad() 
    {
        base.OnLoad();
    }

    public override void OnShow() 
    {
        base.OnShow();

        // isCached makes the grid build, the VIP marks and the geted subscription happen on the
        // first show only; later shows only refresh state.
        if (!isCached) {
            isCached = true;

            signReward.Load();
            //与VIP相关的显示
            signReward.ShowVipSigns();

            // After a claim, the sign-in marker on the main screen is turned off.
            signReward.geted += () => { UIManager.GetUI<UIMain>(true).ShowQianDao(false); };
        }
        vipSign.Update();

        //更新签到数据 
        RewardGetResponce reward = LoginRewardGlobal.instance.loginReward;
        if (reward != null) 
        {
            UpdateLoginReward();
            signReward.Check(reward.day, reward.get);
        }
    }
    public void ShowVipInstruction() 
    {
        
        InfoPopControl.instance.Pop(InfoPopType.VIPInstruction);
    }
    /// <summary>
    /// 签到1-7
    /// </summary>
    public static void UpdateLoginReward() 
    {
        LoginSave signSave = Save.GetLoginData();
        // Convert.ToDateTime returns DateTime.MinValue for a null string, so a save that has never
        // recorded a claim counts as long ago.
        TimeSpan deltaTime = DateTime.Now - Convert.ToDateTime(signSave.lastQuit); // 距离由上次退出游戏时间
        // Days counts whole 24-hour spans. lastQuit stores only a date, so it parses as midnight.
        // Example: a claim on one date and an opening at 00:30 on the next gives 24.5 hours, which
        // is 1 day.
        bool opened = deltaTime.Days > 0; // 是否为次日打开
        RewardGetResponce loginReward = LoginRewardGlobal.instance.loginReward;
        if (loginReward == null) {
            loginReward=new RewardGetResponce(); 
        }
        loginReward.day = signSave.curDay; // 赋签到值
        
        if (opened == true) // 若为次日打开，则积累下1天待领取
        {
            // Example: a curDay of 3 with a day passed gives day 4 with get set to true. A curDay
            // of 7 gives 8, which wraps to 1 below.
            loginReward.day++;
            loginReward.get = true;
        }
        else
        {
            loginReward.get = false;
        }
        if (loginReward.day > 7) // 循环签到赋1
        {
            loginReward.day = 1;
        }
        LoginRewardGlobal.instance.loginReward = loginReward;
    }
    /// <summary>
    /// 刷新签到奖励状态
    /// </summary>
    public static void RefreshSignRewardStatus()
    {
        LoginSave signSave = Save.GetLoginData(); // 签到数据
        TimeSpan deltaTime = DateTime.Now - Convert.ToDateTime(signSave.lastQuit); // 距离由上次退出游戏时间
        bool opened = deltaTime.Days > 0; // 是否为次日打开
        bool refreshInside = true; // 是否刷新签到数据
        bool loginIsActive = UIManager.GetUI<UILogin>(true).gameObject.activeSelf;
        // The marker is shown only when a day has passed and the sign-in popup is closed. When the
        // popup is open, ShowQianDaoByOne is called with false.
        if (opened && loginIsActive == false)
        {
            refreshInside = true; // 有待领取奖励则挥刷新数据
            UIManager.GetUI<UIMain>(true).ShowQianDao(refreshInside);
        }
        else
        {
            refreshInside = false; // 无待领取奖励不用刷新数据
            if (loginIsActive == true)
            {
                UIManager.GetUI<UIMain>(true).ShowQianDaoByOne(refreshInside);
            }
            else
            {
                UIManager.GetUI<UIMain>(true).ShowQianDao(refreshInside);
            }
        }
    }
}
