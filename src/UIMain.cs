/*
 * Drives the main screen. Awake subscribes to mail and notice results. OnLoad sets up the VIP gift
 * button, hides the activities node, points the 3D camera at the UI and applies the mute setting.
 * Each OnEnable shows the selected car, refreshes the sign-in hint and requests mail and notices.
 * OnShow and OnHide start and stop the car switcher layout and the top bar. The badge counters are
 * NotifyCount objects, each created by its setter on first use.
 */
using UnityEngine;
using UnityEngine.Events;

public class UIMain : UIBase
{
    public SwitcherLayout layout;
    CarSwitch switcher;
    UITop top;
    //底部导航栏
    public UILabel achFValue;
    public UILabel mailValue;
    public UILabel qianDaoValue;
    public UILabel noticeValue;

    NotifyCount notifyAch;
    NotifyCount notify_mail;
    NotifyCount notifyQianDao;
    NotifyCount notify_notice;

    bool isCached;

    public CarQuickIntro intro;

    #region VIP礼包
    int mVIPBuyItemID;
    GameObject m_VIPBuyobj;
    #endregion

    #region 活动中心
    GameObject m_ActivitiesObj;
    #endregion

    public override void OnLoad()
    {
        base.OnLoad();

        //VIP礼包
        GameObject VIPBuyobj = transform.FindChild("vipBuy").gameObject;
        m_VIPBuyobj = VIPBuyobj;
        mVIPBuyItemID = Config.VIPBuyItemID;
        // The VIP button is hidden when UIStore.CheckPresent returns false; its name label still
        // comes from the item's StoreItem row.
        if (!UIStore.CheckPresent(mVIPBuyItemID))
        {//如果VIP礼包已经被购买则关闭按钮显示
            VIPBuyobj.SetActive(false);
        }
        StoreItem row = CsvTable<StoreItem>.GetRow(mVIPBuyItemID);
        VIPBuyobj.transform.Find("Name").GetComponent<UILabel>().text = MulLan.GetText(row.Name);

        #region 活动中心
        // The activities node is looked up and hidden only while the field is unset, so a second
        // OnLoad leaves it as it is.
        if (m_ActivitiesObj == null)
        {
            GameObject activitiesobj = transform.FindChild("Back/Activities").gameObject;
            m_ActivitiesObj = activitiesobj;
            activitiesobj.SetActive(false);
        }
        #endregion

        Camera3DSwitch.instance.ForUI();
        switcher = CarSwitch.instance;
        // switcher is assigned here, so if OnEnable runs before OnLoad it skips the car setup
        // through its null check.
        UI3D.instance.GetOutsides(out switcher.sideL, out switcher.sideR);

        top = UIManager.GetUI<UITop>(true);
        LoadSettings();

        EntryLockManager.instance.LoadOnMain(transform);
    }

    private static void LoadSettings()
    {
        Settings set = Save.GetSettingsData();
        UIGlobal.Mute(!set.isVoiceOn);
    }

    void Update()
    {
        GameObject Bottom = transform.FindChild("Bottom").gameObject;
        GameObject Entries = transform.FindChild("Entrys").gameObject;
    }

    void OnEnable()
    {
        Debug.Log("UImain OnEnable");


        // Power and VIP status are refreshed only on the first enable.
        if (!isCached)
        {
            isCached = true;
            PlayerInfo.UpdateZhanLi();
            VipSystem.instance.OnLoad();
            VipSystem.instance.RefleshVipStatus();
        }

        int idx = Save.GetCarData().selected;
        // A stored selection of 0 is shown as car 1, and the same index selects the Car row used
        // by the intro.
        if (idx == 0)
        {
            idx = 1;
        }

        if (switcher != null)
        {
            switcher.SetCars(CarGlobal.instance.ids);
            switcher.ShowCar(idx, true);
            switcher.btnLayout.isVisible = false;
        }

        intro.Update(CsvTable<Car>.GetRow(idx));

        //是否引导进入指定ui
        bool isTutor = Tutorial.instance.Enter(this);
        RewardGetResponce lr = InitLoginRewardFromNative();
        // The sign-in hint shows only for a non-null reward whose get flag is set.
        bool isHintQianDao = lr != null && lr.get;

        // Created here because ShowQianDao does nothing while the counter is null.
        if (notifyQianDao == null)
        {
            notifyQianDao = new NotifyCount(qianDaoValue, -1);
        }

        ShowQianDao(isHintQianDao);
        //设置3d场景渲染到2D层
        UI3D.instance.Show2DBg(true);

        //请求公告数据
        MailGlobal.Instance.Net_get_mail();
        // Results come back through Mail_callBack and Notice_callBack, which Awake subscribes.
        NoticeGlobal.Instance.Net_get_notice();
    }



    /// <summary>
    /// On first run the PlayerPrefs key reads 0, its default. A fixed lastQuit is then saved, a new
    /// response is stored as the global login reward and returned, and the key is set to 1.
    /// Afterwards UILogin.UpdateLoginReward runs and the global reward is returned.
    /// </summary>
    public RewardGetResponce InitLoginRewardFromNative()
    {
        RewardGetResponce lr = new RewardGetResponce();
        var dFirstTime = PlayerPrefs.GetInt("FirstTimeGetSignRewardTime");
        if (dFirstTime == 0)  // 第一次为0
        {
            Save.GetLoginData().lastQuit = "2017-2-1";
            Save.SaveData();
            LoginRewardGlobal.instance.loginReward = lr;

            PlayerPrefs.SetInt("FirstTimeGetSignRewardTime", 1);
        }
        else
        {
            //此处更新网络数据
            UILogin.UpdateLoginReward();
            lr = LoginRewardGlobal.instance.loginReward;
        }

        return lr;
    }


    /// <summary>
    /// Returns true only for a non-null record whose day is above 0; a day of 0 or below gives
    /// false.
    /// </summary>
    private bool isValidSignReward(SignRewardData srd)
    {
        if (srd == null)
        {
            return false;

        }

        if (srd.day > 0)
        {
            return true;
        }

        return false;

    }

    // 带检测的接口，隐蔽UI检测
    public void DelayNoticeEnterMainUi()
    {
        //显示当前章节最大值
        int lastLv = UIMap.GetLastestLevelByCal();
        StoryManager.NoticeEnterMainUi(uiName, lastLv);
    }

    void Awake()
    {
        //邮箱
        MailGlobal.Instance.mailEvent += Mail_callBack;
        NoticeGlobal.Instance.noticeEvent += Notice_callBack;
        UIManager.GetUI<UIMail>(true).RegristerMailEvent();
        UIManager.GetUI<UINotice>(true).RegristerNoticeEvent();
        EventManager.RegisterEvent(EventKey.PlayGKVideo, GKVideo.OpenVedioHandler);
    }

    void Mail_callBack(httpReponceCode code)
    {
        if (code == httpReponceCode.success)
        {
            Debug.Log("uimain更新邮件");
        }
        else
        {
            Debug.Log("uimain更新邮件失败");
        }
        // The badge is set from the count of the saved mail list whatever the result code, so a
        // failed request shows the count of the list already stored.
        Set_unread_mail_count(Save.GetNetData().Get_mail_list().Count);
    }
    void Notice_callBack(httpReponceCode code)
    {
        if (code == httpReponceCode.success)
        {
            Debug.Log("UINotice更新公告");
        }
        else
        {
            Debug.Log("UINotice更新公告失败");
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        layout.Set(switcher);
        top.EnterMain(true);

        // The achievement badge is refreshed from TaskMgr's task count each time the screen is
        // shown.
        SetFinishAchCount(TaskMgr.Instance.GetTaskCount());
        GiftBagPopManager.NoticeUIMainShow("UIMain");
    }

    public override void OnHide()
    {
        base.OnHide();
        // switcher is used without a null check, so OnLoad must have run first.
        switcher.Stop();
        top.EnterMain(false);
    }

    public void NaviToQianDao()
    {
        UIManager.GetUI<UILogin>(true).OnPopIn();
    }

    public void NaviToReward()
    {
        UIChange.instance.ChangeTo("PlayerInfo");
    }

    public void NaviToCarShop()
    {
        // Switching to the car shop is ignored while the switcher is still loading a car
        // asynchronously.
        if (switcher.isAsyncLoading) return;
        UIChange.instance.ChangeTo("CarShop");
    }

    public void NaviToGirls()
    {
        UIChange.instance.ChangeTo("Girl");
    }

    public void NaviToMailbox()
    {
        UIChange.instance.ChangeTo("Mail");
    }
    public void NaviToNotice()
    {
        UIChange.instance.ChangeTo("Notice");
        UIManager.GetUI<UINotice>(true).RefreshNoticeBoard();
    }
    public void NaviToLottery()
    {
        UIChange.instance.ChangeTo("Lottery");
    }
    public void NaviToStore()
    {
        UIChange.instance.ChangeTo("Store");
    }

    public void NaviToBillboard()
    {
        UIChange.instance.ChangeTo("Billboard");
    }
    public void NaviToMap()
    {
        UIChange.instance.ChangeTo("Chapters");
    }

    public void NaviToInfinite()
    {
        UIChange.instance.ChangeTo("Unlimit");
    }

    public void NaviToJinJi()
    {
        UIChange.instance.ChangeTo("JinJi");
    }

    public void VIP_Buy()
    {
        GameAnalyzeLM.Instance.PayPointUIPOPCount(mVIPBuyItemID);
        BagContentViewManager.showBagItems(mVIPBuyItemID, string.Empty);
        // The handler removes itself after the first purchase result, whether it succeeded or not.
        UISellHub.Store.dealSuccess += VIPBuy_dealSuccess;
    }

    void VIPBuy_dealSuccess(bool success, int id, int way)
    {
        if (success == true)
        {
            GameAnalyzeLM.Instance.PayPointPaySuccessCount(id);
            // On success the button is hidden when CheckPresent now returns false for the VIP
            // item.
            if(!UIStore.CheckPresent(mVIPBuyItemID))
            {//如果VIP礼包已经被购买则关闭按钮显示
                m_VIPBuyobj.SetActive(false);
            }
        }
        UISellHub.Store.dealSuccess -= VIPBuy_dealSuccess;
    }


    public void SetFinishAchCount(int value)
    {
        if (notifyAch == null)
        {
            notifyAch = new NotifyCount(achFValue, -1);
        }

        notifyAch.count = value;
    }

    public void Set_unread_mail_count(int value)
    {
        if (notify_mail == null)
        {
            notify_mail = new NotifyCount(mailValue, -1);
        }

        notify_mail.count = value;
    }

    public void Set_unread_notice_count(int value)
    {
        if (notify_notice == null)
        {
            notify_notice = new NotifyCount(noticeValue, -1);
        }

        notify_notice.count = value;
    }
    /// <summary>
    /// 设置签到提示显示
    /// </summary>
    /// <param name="isHintQianDao"></param>
    public void ShowQianDao(bool isHintQianDao)
    {
        if (notifyQianDao == null) return;

        notifyQianDao.count = isHintQianDao ? 1 : 0;
    }
    /// <summary>
    /// 设置签到提示显示
    /// </summary>
    /// <param name="isHintQianDao"></param>
    public void ShowQianDaoByOne(bool isHintQianDao)
    {
        if (notifyQianDao == null) return;
        // Once the hint is on, this method keeps it on: a count of 1 returns early. Example: 0
        // with true becomes 1, while 1 with false stays 1.
        if (notifyQianDao.count == 1) return;
        notifyQianDao.count = isHintQianDao ? 1 : 0;
    }
}
