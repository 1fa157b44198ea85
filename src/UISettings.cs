/*
 * Popup for sound, vibration and push-notification settings, backed by the saved Settings object.
 * OnLoad wires the two switches and restores their saved states. OnDisable sends or cancels push
 * notifications when the notify setting differs from the last state it saw.
 */
using UnityEngine;

/// <summary>
/// 游戏设定弹出UI窗口
/// </summary>
public class UISettings : UIPopup
{
	public UISwitch voice;
	public UISwitch vib;

	Settings settings;

	bool notifyState = false;

	public UIButton mAboult;
	public UIButton mMoreGame;
	public UIButton m_CDKey_ExchangeBtn;

	/// <summary>
	/// 加载游戏设定弹出UI窗口
	/// </summary>
	public override void OnLoad()
	{
		base.OnLoad();
		settings = Save.GetSettingsData();

        if (AndroidSDK.IsYDJD)
        {
            settings.isVoiceOn = CmBillingAndroid.Instance.IsMusicEnabled();
        }

		// Handlers are attached before LoadStart because LoadStart raises switched; loading
		// therefore applies the mute state and, when vibration is on, vibrates once.
		voice.switched += voice_switched;
		vib.switched += vib_switched;

		voice.LoadStart(settings.isVoiceOn);
		vib.LoadStart(settings.isVibOn);


        mAboult.gameObject.SetActive(false);
        mMoreGame.gameObject.SetActive(false);

        // The exchange button is always fetched again from the child BtnExchange, replacing any
        // inspector value.
        m_CDKey_ExchangeBtn = transform.Find("BtnExchange").GetComponent<UIButton>();
        EventDelegate.Add(m_CDKey_ExchangeBtn.onClick, () => { OnOpenCDKey_Exchange();});

        EventDelegate.Add(mMoreGame.onClick, () => {OnMoreGames(); });
	}

    /// <summary>
    /// 打开cdkey兑换按钮事件
    /// </summary>
    public void OnOpenCDKey_Exchange()
    {
        UIManager.GetUI<UIKeFuPopup>(true).Show();
    }


    /// <summary>
    /// 震动开关回调方法
    /// </summary>
    /// <param name="on">震动开关</param>
    void vib_switched(bool on)
	{
		if (on)
		{
			ToolDispose.Vibrate();
		}
		settings.isVibOn = on;
	}

	/// <summary>
	/// 开关声音的回调方法
	/// </summary>
	/// <param name="on">声音开关 bool类型的值</param>
	void voice_switched(bool on)
	{
		UIGlobal.Mute(!on);
		settings.isVoiceOn = on;
	}

	/// <summary>
	/// 关闭方法 弹窗栈移除UISetting
	/// </summary>
	public void Close()
	{
		OnPopOut();
	}

	public void OnMoreGames()
	{
        Debug.Log("OnMoreGames");
        AndroidSDK.GetInstance().More();
    }

	public void OnAbout()
	{
		InfoPopControl.instance.Pop(InfoPopType.About);
	}

	/// <summary>
	/// 游戏设定UI窗口关闭时的方法
	/// </summary>
	void OnDisable()
	{
		// notifyState starts false, so the first close with notifications on sends push; later
		// closes act only when the setting has changed.
		if (notifyState != settings.isNotifyOn)
		{
			notifyState = settings.isNotifyOn;
			if (notifyState)
			{
				AndroidSDK.SendPush();
			}
			else
			{
				AndroidSDK.CancelPush();
			}
		}
	}
}
