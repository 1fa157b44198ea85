/*
 * Base class for top bars that show the coin and diamond counts from the save data. The counts
 * refresh on coin and diamond events and again on every show. The class also switches between the
 * main and other function bars and passes back-button clicks to subscribers of back. Shop and
 * top-up buttons jump to fixed UISellHub pages.
 */
using UnityEngine;
using System;

/// <summary>
/// 顶部条，角色条，功能条等的基类
/// </summary>
public class UITop : UIBase
{

    #region 角色条相关

    public UILabel diamondLabel;

    public UILabel coinLabel;

    #endregion

    #region 功能条相关

    public GameObject main;

    public GameObject other;

    #endregion

    #region 总的返回事件，统一返回跳转规范

    public UIButton btnBack;

    public event System.Action back;

    #endregion

    public int diamond
    {
        set
        {
            // The properties are write-only and only update the label text.
            SetPositive(ref diamondLabel, ref value);
        }
    }

    public int coin
    {
        set
        {
            SetPositive(ref coinLabel, ref value);
        }
    }

    void SetPositive(ref UILabel label, ref int value)
    {
        // Mathf.Clamp with the value as its own upper bound only raises negatives to 0; a value of
        // -5 shows as "0".
        value = Mathf.Clamp(value, 0, value);
        label.text = value.ToString();
    }

    public override void OnLoad()
    {
        base.OnLoad();
        EventDelegate.Add(btnBack.onClick, () => { if (back != null) back(); });

        // Registered once in OnLoad, so the labels follow the save data while the bar exists.
        EventManager.RegisterEvent(EventKey.RefleshCoin, RefleshCoins);
        EventManager.RegisterEvent(EventKey.RefleshDiamond, RefleshDiamonds);

    }

    public override void OnShow()
    {
        base.OnShow();
        // Pulls the current values on each show, so the labels match the save data even if no
        // refresh event has arrived.
        RefleshCoins(null);
        RefleshDiamonds(null);
       
    }

    #region 角色条功能
    //刷新钻石数量
    public void RefleshDiamonds(System.Object[] pArgs)
    {
        diamond = Save.GetPackData().DiamondCount;
        
    }
	//刷新金币数量
	public void RefleshCoins(System.Object[] pArgs)
	{
		coin = Save.GetPackData().CoinCount;
		
	}


    //打开设置菜单
    public void OpenSettingsMenu()
    { 
        UIManager.GetUI<UISettings>().OnPopIn(-100000);
    }

    //打开金币充值面板
    public void OpenCoin()
    {
        UISellHub.JumpTo(2);
    }

    //打开钻石充值面板
    public void OpenDiamond()
    {
        UISellHub.JumpTo(3);
    }

    #endregion

    #region 功能条功能

    public void EnterMain(bool value)
    {
        // Exactly one of main and other is active after the call.
        if (value)
        {
            main.SetActive(true);
            other.SetActive(false);
        }
        else
        {
            main.SetActive(false);
            other.SetActive(true);
        }
    }

 

    public void NaviToStore()
    {
        UISellHub.JumpTo(1);
       
    }

    #endregion

}
