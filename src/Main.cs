/*
 * Sets up the game at startup, reports analytics and loads notice images before play begins. Awake
 * starts the analytics SDK and reads the account id. Start registers the static Instance, begins a
 * signature check and shows the splash UI. Later, LoadNoticePicData either calls StartGame at once
 * or first loads every pending notice image, caching downloads to disk, and then starts the game
 * after a short delay. StartGame sets up managers and a once-per-second story check. Static
 * helpers turn purchases, gains, score bands and cleared levels into analytics events. Pause, quit
 * and the Android signature helpers that CheckSignature uses complete the class.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class Main : MonoBehaviour
{
    /// <summary>
    /// Which game variant this component is set up for; it can be set in the Inspector.
    /// </summary>
    public VSoftware platformMain = VSoftware.DriftTogether;

    /// <summary>
    /// Runs before Start, so IdAccount is already filled in when order ids are built from it later.
    /// </summary>
    void Awake()
    {
        DCAgent.setReportMode(DCReportMode.DC_DEFAULT);
        DCAgent.getInstance().initWithAppIdAndChannelId(DC_APPID, DC_CHANNEL);
        IdAccount = DCAccount.getAccountId();
        Debug.Log("IdAccount="+ IdAccount);
    }

    /// <summary>
    /// Times the notice image batch: started in LoadNoticePicData and stopped in
    /// FinishLoadNoticeImgData once progress reaches 1.
    /// </summary>
    System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
    /// <summary>
    /// When true, OnApplicationQuit returns at once and skips saving, manager shutdown and closing
    /// the web client.
    /// </summary>
    public bool isAbortQuit=false;
    /// <summary>
    /// Set only by StartGame; until then OnApplicationPause does not touch the game UI.
    /// </summary>
    private bool m_HasEnterGame = false;
    /// <summary>
    /// Added as a component in Start and closed in OnApplicationQuit.
    /// </summary>
    public static U3dWebClient webClient;
    /// <summary>
    /// Assigned in Start; the static methods StartGame and the notice loaders reach instance state
    /// through it, so they must not run before Start.
    /// </summary>
    public static Main Instance;
    public const bool isTakeOnNet = false;

    /// <summary>
    /// Notice textures keyed by file name "NoticeImg" + id + ".png". The batch loader and the
    /// per-UI loader both fill it and skip keys that are already present.
    /// </summary>
    public Dictionary<string, Texture2D> NoticeImgDic = new Dictionary<string, Texture2D>();
    /// <summary>
    /// Notices whose images still need loading. An empty list lets LoadNoticePicData start the game
    /// immediately.
    /// </summary>
    public List<NoticeGetResponce> NeedLoadNgrList = new List<NoticeGetResponce>();

    public static string APK_Key = "YOUR_APK_KEY_HASH";
    /// <summary>
    /// Filled in Awake from the analytics account. It is the prefix of every order id from
    /// SpawnPayOrderId.
    /// </summary>
    public static string IdAccount = string.Empty; //游戏启动发送此ID到DataEyes后台。游戏内要调用

    /// <summary>
    /// Selects which threshold table GetScoreStage and TriggerEventByStage use. With NoneSection
    /// they return -1 and send nothing.
    /// </summary>
    public enum SectionType
    {
        NoneSection,   
        UnlimitSection,
        RaceSection,
    }

    public enum VSoftware
    {
        SpeedDrift,
        DriftTogether,
        FlyingCrushing,
    }

    /// <summary>
    /// The CostBy and GainBy strings are reason labels passed to LostCurrentAndCoin,
    /// GainCurrentAndCoin and SetConsumeTimes.
    /// </summary>
    public const string CostByBuyingCar = "车辆购买";
    public const string CostByStrengtheningCar = "车辆强化";
    public const string CostByStrengtheningWeapon = "武器强化";
    public const string CostByJinjieCar = "车辆进阶";
    public const string CostByTakingbackMoneyInTutorial = "引导收回"; //引导回收免费赠送的资金
    public const string CostByBuyingNitrogen = "氮气购买";
    public const string CostByUsingLottery = "抽奖";
    public const string CostByRevivingInAvoidRace = "躲避赛复活";
    public const string CostByRevivingInDestoryRace = "摧毁赛复活";
    public const string CostByRevivingInBossFight = "Boss战复活";
    public const string CostByRevivingInEndless = "无尽赛复活"; 
    public const string CostByUsingInDiamondsFightRace = "钻石挑战赛";
    public const string CostByBuyingDriver = "车手购买";
    public const string CostByStrengtheningDriver = "车手强化";
    public const string CostByGoldAthleticRace = "金币竞技赛";
    public const string CostByBuyingPropInEndlessMode= "无尽道具购买";

    public const string GainByUploadingJinJiResult = "上传竞技结果获得奖励";
    public const string GainByRongHeFailed = "融合失败返现";
    public const string GainByGettingReward = "领取任务奖励";
    public const string GainBySuccessInRace = "关卡结算获得";
    public const string GainByFreeToUsingBuyingSomethingInTutorial = "引导赠予"; //引导时,赠送一次购买,购买后返回给玩家的资金
    public const string GainByReadTheMail = "查收邮件奖励";
    public const string GainByUsingLottery = "抽奖获取";
    public const string GainByPayingCash = "现金购买";
    public const string GainBySignningDay = "每日签到奖励";
    public const string GainByGiftToCoin = "礼包获取";
    public const string GainByWinMoreTimesInRace = "竞技获胜次数达标奖励";
    public const string GainByInvitingFreinds = "邀请好友奖励";
    public const string GainByRepeatingBuyingBackMoney = "重复购买返现"; //非引导时,重复购买返现车币
    public const string GainByGettingExtraBonus = "额外奖励";

    public const string TimesGoIntoUnlimit = "无尽参与次数";
    public const string TimesGoIntoRace = "竞技参与次数";

    public const string InUnlimitMaxScoreSection0 = "无尽1~5万人数";
    public const string InUnlimitMaxScoreSection1 = "无尽5~10万人数";
    public const string InUnlimitMaxScoreSection2 = "无尽10~15万人数";
    public const string InUnlimitMaxScoreSection3 = "无尽15万+人数";
    /// <summary>
    /// Lower bounds of endless-mode score bands 0 to 3, as used by GetScoreStage.
    /// </summary>
    public const int UnlimitScorePoint0 = 10000;
    public const int UnlimitScorePoint1 = 50000;
    public const int UnlimitScorePoint2 = 100000;
    public const int UnlimitScorePoint3 = 150000;

    public const string InRaceMaxScoreSection0 = "竞技0~500人数";
    public const string InRaceMaxScoreSection1 = "竞技501~1000人数";
    public const string InRaceMaxScoreSection2 = "竞技1001~1500人数";
    public const string InRaceMaxScoreSection3 = "竞技1500+人数";
    /// <summary>
    /// Race scores at or below this value fall into stage -1, so band 0 starts at 1.
    /// </summary>
    public const int RaceScorePoint0 = 0;//是大于等于0以上的数字 
    public const int RaceScorePoint1 = 500;
    public const int RaceScorePoint2 = 1000;
    public const int RaceScorePoint3 = 1500;

    public const string MaxScoreHistoryInRace = "MaxScoreHistoryInRace";//历史最高分数

    //===================支付相关=========================
    public const bool isTestPay=false;
    /// <summary>
    /// App id and channel passed to the analytics SDK in Awake.
    /// </summary>
    public const string DC_APPID = "YOUR_DATAEYE_APP_ID";
    public const string DC_CHANNEL = "MIGU";

    public const string PaymentType="短信支付";
    public const string CurrencyType = "CNY";//币种类型。如人民币CNY ， 美元USD. 虚拟货币一般选RMB
    public const string GOLD_COINTYPE = "金币"; //金币,或虚拟币。描述游戏内amount个数的货币单位
    public const string DIAMONDS_COINTYPE = "钻石";//钻石,或虚拟币。描述游戏内amount个数的货币单位
    public const bool isOpenAllCoinType = false;

    public const string HONOR_COINTYPE = "荣耀币";//荣耀币,或虚拟币。描述游戏内amount个数的货币单位
    public const string REVIVE_COINTYPE = "复活币";//复活币,或虚拟币。描述游戏内amount个数的货币单位

    /// <summary>
    /// Sends one analytics event named after the reason with a fixed suffix appended. A null reason
    /// sends nothing.
    /// </summary>
    public static void SetConsumeTimes(string reason)
    {
        if (reason == null)
        {
            return;
        }
        reason = reason + "次数";
        DCEvent.onEvent(reason);
    }

    /// <summary>
    /// Maps a score to band -1..3 by checking thresholds from the lowest up. Endless: 9999 gives
    /// -1, 10000 gives 0, 50000 gives 1, 149999 gives 2, 150000 gives 3. Race: 0 or below gives -1,
    /// 1..499 gives 0, 500..999 gives 1, 1000..1499 gives 2, 1500 and up gives 3. NoneSection
    /// always gives -1.
    /// </summary>
    public static int GetScoreStage(int score,SectionType sectionType=SectionType.NoneSection)
    {
        int scoreStage = -1;
        switch (sectionType)
        {
            case SectionType.UnlimitSection:
                if (score < UnlimitScorePoint0)
                {
                    scoreStage = -1;
                }
                else if (score < UnlimitScorePoint1)
                {
                    scoreStage = 0;
                }
                else if (score < UnlimitScorePoint2)
                {
                    scoreStage = 1;
                }
                else if (score < UnlimitScorePoint3)
                {
                    scoreStage = 2;
                }
                else 
                {
                    scoreStage = 3;
                }
                break;
            case SectionType.RaceSection:
                if (score <= RaceScorePoint0)
                {
                    scoreStage = -1;
                } 
                else if (score < RaceScorePoint1)
                {
                    scoreStage = 0;
                }
                else if (score < RaceScorePoint2)
                {
                    scoreStage = 1;
                }
                else if (score < RaceScorePoint3)
                {
                    scoreStage = 2;
                }
                else
                {
                    scoreStage = 3;
                }
                break;
        }
        
        return scoreStage;
    }

    public static int GetScoreStageInUnlimitSection(int score)
    {
        return GetScoreStage(score, SectionType.UnlimitSection);
    }

    public static int GetScoreStageInRaceSection(int score)
    {
        return GetScoreStage(score, SectionType.RaceSection);
    }

    /// <summary>
    /// Sends the band event that matches a stage from GetScoreStage. Stage -1, any value outside
    /// 0..3, or NoneSection sends nothing.
    /// </summary>
    public static void TriggerEventByStage(int stage=-1,SectionType sectionType=SectionType.NoneSection)
    {
        switch (sectionType)
        {
            case SectionType.UnlimitSection:
                if (stage == 0)
                {
                    DCEvent.onEvent(InUnlimitMaxScoreSection0);
                }
                else if (stage == 1)
                {
                    DCEvent.onEvent(InUnlimitMaxScoreSection1);
                }
                else if (stage == 2)
                {
                    DCEvent.onEvent(InUnlimitMaxScoreSection2);
                }
                else if (stage == 3)
                {
                    DCEvent.onEvent(InUnlimitMaxScoreSection3);
                }
                break;
            case SectionType.RaceSection:
                if (stage == 0)
                {
                    DCEvent.onEvent(InRaceMaxScoreSection0);
                }
                else if (stage == 1)
                {
                    DCEvent.onEvent(InRaceMaxScoreSection1);
                }
                else if (stage == 2)
                {
                    DCEvent.onEvent(InRaceMaxScoreSection2);
                }
                else if (stage == 3)
                {
                    DCEvent.onEvent(InRaceMaxScoreSection3);
                }
                break;
        }
        
    }

    public static void TriggerEventByStageInUnlimitSection(int stage = -1)
    {
        TriggerEventByStage(stage,SectionType.UnlimitSection);
    }

    public static void TriggerEventByStageInRaceSection(int stage = -1)
    {
        TriggerEventByStage(stage, SectionType.RaceSection);
    }

    /// <summary>
    /// Joins the account id, the current Unix time in milliseconds and a random integer from 0 to
    /// 999, since Random.Range with int arguments excludes the upper bound. For example "abc" +
    /// "1500000000123" + "42". Each call gives a new id, so it is built once for each reported
    /// payment.
    /// </summary>
    public static string SpawnPayOrderId()
    {
        string payOrderId = IdAccount+GetTimeStamp(false).ToString()
                            +UnityEngine.Random.Range(0,RaceScorePoint2).ToString();
        Debug.Log("OrderId="+ payOrderId);
        return payOrderId;
    }

    /// <summary>
    /// RMB costs are reported as a payment with a new order id. Coin and diamond costs are reported
    /// as currency loss, with the amount truncated to long and the current balance read from the
    /// saved pack data. Any other MoneyType is only logged.
    /// </summary>
    public static void LostCurrentAndCoin(string reason, MoneyType CostType,float cost)
    {
        Debug.Log("LostCurrentAndCoin reason="+reason+",CostType="
            +CostType+",cost="+cost);
        if (CostType == MoneyType.RMB)
        {
            DCVirtualCurrency.paymentSuccess(SpawnPayOrderId(), 
                reason, cost, 
                CurrencyType, PaymentType);
            return;
        }
        else if(CostType == MoneyType.Coin)
        {
            // The balance passed here is whatever the save holds when the call is made, so callers
            // should update the balance first if the report is meant to show the amount after the
            // spend.
            DCCoin.lost(reason, GOLD_COINTYPE, (long)cost, Save.GetPackData().CoinCount);
        }
        else if (CostType == MoneyType.Diamond)
        {
            DCCoin.lost(reason, DIAMONDS_COINTYPE, (long)cost, Save.GetPackData().DiamondCount);
        }
    }

    /// <summary>
    /// Mirrors LostCurrentAndCoin for gains but handles only coin and diamond. An RMB gain is
    /// logged and nothing is reported.
    /// </summary>
    public static void GainCurrentAndCoin(string reason, MoneyType CostType, float gain)
    {
        Debug.Log("GainCurrentAndCoin reason=" + reason + ",CostType="
            + CostType + ",gain=" + gain);
        if (CostType == MoneyType.Coin)
        {
            DCCoin.gain(reason, GOLD_COINTYPE, (long)gain, Save.GetPackData().CoinCount);
        }
        else if (CostType == MoneyType.Diamond)
        {
            DCCoin.gain(reason, DIAMONDS_COINTYPE, (long)gain, Save.GetPackData().DiamondCount);
        }
    }

    /// <summary>
    /// Reports the first clear of each level once per device. The key is built from chapter and
    /// level, for example chapter 2, level 3 gives "2章3关" plus the cleared suffix. Chapter 1, level
    /// 0 uses the fixed first-tutorial name. A PlayerPrefs flag set to 1 stops repeat events.
    /// Chapter 0 or below is ignored.
    /// </summary>
    public static void CheckCurPassedGk(int chapter, int level)
    {
        if (chapter <= 0)
        {
            return;
        }
        string nameGk = chapter + "章" + level + "关";
        if (chapter == 1 && level == 0)
        {
            nameGk = "首次引导关";
        }
        nameGk += "通关";
        if (PlayerPrefs.GetInt(nameGk) != 1)
        {
            PlayerPrefs.SetInt(nameGk, 1);
            DCEvent.onEvent(nameGk);
            Debug.Log("CheckCurPassedGk nameGk=" + nameGk);
        }
    }

    /// <summary>
    /// Returns Unix time as seconds by default, or milliseconds when bflag is false.
    /// Convert.ToInt64 rounds the double to the nearest whole number; it does not truncate.
    /// </summary>
    public static long GetTimeStamp(bool bflag = true)
    {
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        if (bflag)
        {
            return Convert.ToInt64(ts.TotalSeconds);
        }
        return Convert.ToInt64(ts.TotalMilliseconds);
    }

    IEnumerator TestReadFile()
    {
        string testFilePath = UINotice.GetStreamingAssetForWWW() + "TestShowImg.png";
        WWW www = new WWW(testFilePath);
        yield return www;
        if (null == www)
        {
            yield break;
        }
        if (string.IsNullOrEmpty(www.error) == false)
        {
            Debug.Log("The www.error=" + www.error);
        }
        else
        {
            Debug.Log("Success testFilePath=" + testFilePath);
        }
    }

    /// <summary>
    /// The order matters: Instance is set first because later code reads Main.Instance, the UI
    /// manager is set up before the splash is loaded and shown, and the web client exists before
    /// any notice data is requested.
    /// </summary>
    void Start()
    {
        Instance = this;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        StartCoroutine(CheckSignature());
        UIManager.Instance.Init();
        VOFrame.Init(AndroidSDK.GetApkKey(), AndroidSDK.GetPackeName());
        GameCenterManager.Instance.Init();
        UIGlobal.AdaptiveUI();
        UIManager.Instance.DoLoadUI("UI/UILogoSplash", false);
        UIManager.GetUI<UILogoSplash>(true).Show();
        webClient = gameObject.AddComponent<U3dWebClient>();
        // Caps rendering at 45 frames per second.
        Application.targetFrameRate = 45;
        MainAsset.CheckNoticeNetData();
    }

    /// <summary>
    /// Reads a control file from the APK assets through a jar: URL. The character at index 10 turns
    /// the check on when it is "1", and the 32 characters from index 11 are the expected hash. When
    /// the check is on, the hash of the encrypted, lowercased signing-key modulus must match, or
    /// the app quits. A file shorter than 43 characters makes Substring throw.
    /// </summary>
    IEnumerator CheckSignature()
    {
        Debug.Log("==================CheckSignature=======================");
        string filePath = "jar:file://" + Application.dataPath + "!/assets/keyControl.txt";
        WWW www = new WWW(filePath);
        yield return www;
        string content = www.text;
        bool open = (content.Substring(10, 1).ToString() == "1" ? true : false);//是否开启签名检测
        string localMd5 = content.Substring(11, 32);
        if (open)////是否开启签名检测
        {
            string remoteKey = GetPublicKey();
            string remoteMd5 =  SP_MD5.Hash(SP_Des.Encrypt(remoteKey, "CHANGEME").ToLower());
            if (remoteMd5 != localMd5)
            {
                Debug.LogWarning("----签名错误，主动退出");
                Application.Quit();
            }
        }
    }
    /// <summary>
    /// Uses Android's PackageManager through JNI to get this package's signatures and returns the
    /// bytes of the first one, or null when there are none.
    /// </summary>
    byte[] GetSignature()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject PackageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        int GET_SIGNATURES = PackageManager.GetStatic<int>("GET_SIGNATURES");
        AndroidJavaObject packageInfo = PackageManager.Call<AndroidJavaObject>("getPackageInfo", GetBundleIdentifier(), GET_SIGNATURES);
        AndroidJavaObject[] signatures = packageInfo.Get<AndroidJavaObject[]>("signatures");
        if(signatures != null && signatures.Length > 0)
        {
            return signatures[0].Call<byte[]>("toByteArray");
        }
        return null;
    }

    /// <summary>
    /// Gets the package name from the application context. The using blocks free each Java
    /// reference when done.
    /// </summary>
    string GetBundleIdentifier()
    {
        string bundleIdentifier;
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject activityObject = playerClass.GetStatic<AndroidJavaObject>("currentActivity")) {
                using (AndroidJavaObject contextObject = activityObject.Call<AndroidJavaObject>("getApplicationContext")) {
                    bundleIdentifier = contextObject.Call<string>("getPackageName");
                }
            }
        }

        return bundleIdentifier;
    }
    /// <summary>
    /// Parses the first signature as an X.509 certificate and searches the public key's text form.
    /// Java substring(begin, end) is called with begin = index of "modulus" + 8, which skips the
    /// 7-letter word and one more character, and end = index of "public" - 1, which drops the
    /// character just before that word. Returns null when there is no signature or either word is
    /// missing.
    /// </summary>
    string GetPublicKey()
    {
        byte[] signBytes = GetSignature();
        if (signBytes == null)
            return null;

        // VERIFIED CERTIFICATE OBJECT
        AndroidJavaClass certificateFactoryClass = new AndroidJavaClass("java.security.cert.CertificateFactory");
        AndroidJavaObject certificateFactoryObject = certificateFactoryClass.CallStatic<AndroidJavaObject>("getInstance", "X.509");
        AndroidJavaObject byteArrayInputStream = new AndroidJavaObject("java.io.ByteArrayInputStream", signBytes);
        AndroidJavaObject certificateObject = certificateFactoryObject.Call<AndroidJavaObject>("generateCertificate", byteArrayInputStream);
        AndroidJavaObject publicKey = certificateObject.Call<AndroidJavaObject>("getPublicKey");

        string content = publicKey.Call<string>("toString");
        AndroidJavaObject publicKeyString = new AndroidJavaObject("java/lang/String", content);
        // EXTRACT PUBLIC KEY STRING
        int ix_start = publicKeyString.Call<int>("indexOf", "modulus");
        int ix_end = publicKeyString.Call<int>("indexOf", "public");
        if (ix_start >= 0 && ix_end >= 0)
        {
            return publicKeyString.Call<string>("substring", ix_start + 8, ix_end - 1);
        }
        return null;
    }
    private static void VerifyKeyStore()
    {
        List<string> apkKeyList = new List<string>();
        apkKeyList.Add(APK_Key);
        var siglist = apkKeyList;
        var _apkKey = AndroidSDK.GetApkKey();
        Debug.Log("_apkKey:" + _apkKey);
        var _isCrack = !(siglist.Contains(_apkKey));
        Debug.Log("_apkKey:"+ _apkKey + "_isCrack" + _isCrack);
        if (_isCrack)
        {
            Application.Quit();
        }
    }
    private static void CheckLegalTime()
    {
        DateTime endTime = new DateTime(2017, 5, 11);
        DateTime toDataTime = endTime.AddDays(61);
        DateTime _now = System.DateTime.Now;
        Debug.Log("_now.Year:" + _now.Year +" _now.Month" + _now.Month + " _now.Day" + _now.Day);
        Debug.Log("toDataTime.Year:" + toDataTime.Year + " toDataTime.Month" + toDataTime.Month + " toDataTime.Day" + toDataTime.Day);
        if (_now.Year == 2017 && (_now.Month < toDataTime.Month && _now.Month >= endTime.Month))
        {
            return;
        }
        else if (_now.Year == 2017 && _now.Month == toDataTime.Month && (_now.Day <= toDataTime.Day))
        {
            return;
        }
        else
        {
            Application.Quit();
        }
    }

    public static string machine;
    /// <summary>
    /// Reuses a stored machine id. When the stored value is null or "0", it builds one from the
    /// device's unique identifier plus a random number from 0 to 99999 (Next excludes its upper
    /// bound) and saves it, so later launches read the same value.
    /// </summary>
    public static void CreateMachineIdentifier()
    {
        machine = Save.GetNetData().GetMachineIdentifier();
        if (machine == null || machine == "0")
        {
            System.Random rnd = new System.Random();
            int num = rnd.Next(0, UnlimitScorePoint2);
            string uid = SystemInfo.deviceUniqueIdentifier;
            uid = uid + num.ToString();
            machine = uid;
            Save.GetNetData().SetMachineIdentifier(machine);
        }
    }
    void Update()
    {
        if (Input.GetKey(KeyCode.F1))//重置数据test
        {
            Save.ClearData();
        }
        if (Input.GetKey(KeyCode.F7))
        {
        }
    }

    /// <summary>
    /// Runs just before the save in OnApplicationQuit, so any free-car status change it makes is
    /// included in that save.
    /// </summary>
    void BeforeQuitDoSomething()
    {
        Debug.Log("BeforeQuitDoSomething");
        CarSell.CheckFreeCarStatus();
    }

    public static void QuitDataEyeSdk()
    {
        Debug.Log("QuitDataEyeSdk+++++++++++++++");
        DCAgent.onKillProcessOrExit();
    }

    /// <summary>
    /// Shutdown order: update car state, save, shut down managers, close the web client, and tell
    /// the analytics SDK last so that earlier steps can still report events.
    /// </summary>
    void OnApplicationQuit()
    {
        if (isAbortQuit)
        {
            return;
        }
        BeforeQuitDoSomething();
        Save.SaveData();
        Manager.OnApplicationQuit();
        webClient.Close_WebClient();//Close web client when quit
        Main.QuitDataEyeSdk();
    }

    /// <summary>
    /// Only after StartGame has run: if the in-game UI is showing, it opens the pause menu so play
    /// does not continue unattended when the app is backgrounded.
    /// </summary>
    void OnApplicationPause()
    {
        Debug.Log("OnApplicationPause ");
        if (m_HasEnterGame)
        {
            UIGame game = UIManager.GetUI<UIGame>(true);
            if (game.InShowing())
            {
                game.ShowPauseMenu();
            }
        }
    }

    public bool isNeedToOpenNotice = false;
    /// <summary>
    /// Static, but it uses Instance, so it needs Start to have run first. It is reached either
    /// directly when no notice images are pending or through DelayStartGame after they load.
    /// </summary>
    public static void StartGame()
    {
        LoadProgress.AddProgress(1f, 0.1f);
        EventManager.TriggerEvent(EventKey.LoadAsset, false, LoadAssetType.MainAsset);
        Config.Init();
        Manager.Init();
        Instance.m_HasEnterGame = true;
        Instance.gameObject.AddComponent<MainHead>();
        CreateMachineIdentifier();//创建机器码
        SDKManager.TryReLogin();
        // Calls StoryCheck by name every second, starting after one second, so renaming that
        // method silently stops the check.
        Instance.InvokeRepeating("StoryCheck", 1, 1);
        AndroidSDK.StartGame();
        SDKManager.Login();
        CheckVersionUpdate();
    }

    /// <summary>
    /// With no pending notices it starts the game now. Otherwise it times and loads the batch, and
    /// FinishLoadNoticeImgData starts the game later.
    /// </summary>
    public void LoadNoticePicData()
    {
        if (Instance.NeedLoadNgrList.Count <= 0)
        {
            Debug.Log("Not need to Load Notice Img");
            Main.StartGame();
            return;
        }
        
        stopwatch.Start();
        StartLoadNoticePicBatch(true);
    }

    /// <summary>
    /// Returns without doing anything on an empty list. In that case nothing calls StartGame, so
    /// starting the game relies on LoadNoticePicData's own empty check.
    /// </summary>
    public void StartLoadNoticePicBatch(bool isStartGame=true)
    {
        var needLoadNgrDic = Main.Instance.NeedLoadNgrList;
        if (null == needLoadNgrDic || needLoadNgrDic.Count == 0)
        {
            return;
        }
        StartCoroutine(LoadNoticePicBatch(isStartGame));
    }

    /// <summary>
    /// Loads each notice image in turn, one request at a time. An image already saved on disk is
    /// read locally; otherwise it is downloaded from the notice's picture URL, then written to disk
    /// as PNG so the next launch reads it locally. A failed load is logged but still counts toward
    /// progress, so the game still starts.
    /// </summary>
    IEnumerator LoadNoticePicBatch(bool isStartGame = true)
    {
        var needLoadNgrDic = Instance.NeedLoadNgrList;
        for (int i = 0; i < needLoadNgrDic.Count; i++)
        {
            string nameImg = "NoticeImg" + needLoadNgrDic[i].id + ".png";
            string pathSavePic = UINotice.GetPathOfLocalFileForRealPath() + nameImg;
            string strLoad = string.Empty;
            bool isNativeLoad = true;
            if (File.Exists(pathSavePic))
            {
                strLoad = UINotice.GetPathOfLocalFileForWWW() + nameImg;
            }
            else
            {
                strLoad = needLoadNgrDic[i].picture;
                isNativeLoad = false;
            }
            Debug.Log("strLoadl=" + strLoad);
            WWW www = new WWW(strLoad);
            yield return www;
            if (null == www)
            {
                UnityEngine.Debug.Log("www == null");
            }
            else if (string.IsNullOrEmpty(www.error) == false)
            {
                UnityEngine.Debug.Log("www.error：" + www.error);
            }
            else
            {
                if(isNativeLoad)
                {
                    if (Instance.NoticeImgDic.ContainsKey(nameImg))
                    {
                        Debug.Log("Already exist! nameImg="+ nameImg);
                    }
                    else
                    {
                        Instance.NoticeImgDic.Add(nameImg, www.texture);
                        Debug.Log("Load Suceessfully! nameImg=" + nameImg);
                    }
                }
                else
                {
                    Texture2D texture2d = www.texture;
                    byte[] bytes = texture2d.EncodeToPNG();
                    File.WriteAllBytes(pathSavePic, bytes);
                    Debug.Log("Load Suceessfully! name=" + nameImg);
                    if (!Instance.NoticeImgDic.ContainsKey(nameImg))
                    {
                        Instance.NoticeImgDic.Add(nameImg, www.texture);
                    }
                }
                www.Dispose();
            }

            // Reports progress as (i + 1) / count, with the last item forced to exactly 1, for
            // example 4 notices give 0.25, 0.5, 0.75 and 1. With isStartGame false no progress is
            // reported and the game is not started.
            if (isStartGame)
            {
                if (i == (needLoadNgrDic.Count - 1))
                {
                    FinishLoadNoticeImgData(1f);
                }
                else
                {
                    FinishLoadNoticeImgData(((float)(i + 1)) / ((float)needLoadNgrDic.Count));
                }
            }
        }
    }

    /// <summary>
    /// Adds to the loading bar. At full progress it logs the elapsed batch time and schedules
    /// StartGame 0.7 seconds later through vp_Timer.
    /// </summary>
    void FinishLoadNoticeImgData(float pProgress)
    {
        LoadProgress.AddProgress(pProgress, 0.2f);

        if (pProgress >= 1)
        {
            stopwatch.Stop();
            TimeSpan ts2 = stopwatch.Elapsed;
            double ts21 = ts2.TotalMilliseconds;
            Debug.Log("Run Total Time:"+ ts21);
            vp_Timer.In(0.7f, new vp_Timer.Callback(DelayStartGame), null);
        }
    }

    private void DelayStartGame()
    {
        StartGame();
    }

    /// <summary>
    /// Loads one notice image into a UI texture. A null notice is ignored.
    /// </summary>
    public void LoadLocalImgInNoticeUi(NoticeGetResponce ngr,UITexture texture)
    {
        if (null == ngr)
        {
            return;
        }
        StartCoroutine(LoadLocalImgInUi(ngr, texture));
    }

    /// <summary>
    /// Uses the same cache-or-download steps as the batch loader. On failure the texture is hidden;
    /// on success it is shown and its mainTexture is taken from NoticeImgDic, which always holds
    /// nameImg by that point.
    /// </summary>
    IEnumerator LoadLocalImgInUi(NoticeGetResponce ngr, UITexture texture)
    {
        string nameImg = "NoticeImg" + ngr.id + ".png";
        string pathSavePic = UINotice.GetPathOfLocalFileForRealPath() + nameImg;
        string strLoad = string.Empty;
        bool isNativeLoad = true;
        if (File.Exists(pathSavePic))
        {
            strLoad = UINotice.GetPathOfLocalFileForWWW() + nameImg;
        }
        else
        {
            strLoad = ngr.picture;
            isNativeLoad = false;
        }
        Debug.Log("strLoadl=" + strLoad);
        WWW www = new WWW(strLoad);
        yield return www;

        if (null == www)
        {
            UnityEngine.Debug.Log("www == null");
            texture.enabled = false;
        }
        else if (string.IsNullOrEmpty(www.error) == false)
        {
            UnityEngine.Debug.Log("www.error：" + www.error);
            texture.enabled = false;
        }
        else
        {
            texture.enabled = true;
            if (isNativeLoad)
            {
                if (Instance.NoticeImgDic.ContainsKey(nameImg))
                {
                    Debug.Log("Already exist! nameImg=" + nameImg);
                }
                else
                {
                    Instance.NoticeImgDic.Add(nameImg, www.texture);
                    Debug.Log("Load Suceessfully! nameImg=" + nameImg);
                }
            }
            else
            {
                Texture2D texture2d = www.texture;
                byte[] bytes = texture2d.EncodeToPNG();
                File.WriteAllBytes(pathSavePic, bytes);
                Debug.Log("Load Suceessfully! name=" + nameImg);
                if (!Instance.NoticeImgDic.ContainsKey(nameImg))
                {
                    Instance.NoticeImgDic.Add(nameImg, www.texture);
                }
            }
            texture.mainTexture = Instance.NoticeImgDic[nameImg];
        }
        www.Dispose();
    }

    static void CheckVersionUpdate()
    {
        MonoSingleton<UpdateManager>.instance.CheckVersionUpdate();
    }

    public static void FinishManagerInit()
    {
        UIManager.Instance.StartLoadAllUI();
    }

    /// <summary>
    /// Adds the test script, stops all audio, then fills the loading bar and fires the main-asset
    /// load event, just like the start of StartGame.
    /// </summary>
    public static void FinisLoadUI(bool isLoadCg)
    {
        MainDispose.AddTestScript();
        AudioManager.Instance.StopAll();
        LoadProgress.AddProgress(1f, 0.1f);
        EventManager.TriggerEvent(EventKey.LoadAsset, false, LoadAssetType.MainAsset);
    }

    /// <summary>
    /// Freezes or resumes game time and the player and NPC managers. Audio is only touched when
    /// isPlayPauseMusic is true. If the accelerator object or its AudioObj is missing, the method
    /// returns early and the AudioList sources are not paused or resumed either.
    /// </summary>
    public static void Puase(bool pIsPuase, bool isPlayPauseMusic = true)
    {
        Time.timeScale = pIsPuase ? 0 : 1;
        PlayerManager.Puase(pIsPuase);
        NPCManager.Puase(pIsPuase);

        if (!isPlayPauseMusic)
        {
            return;
        }
        GameObject Accelerator = AudioManager.Instance.Accelerator;
        if (!Accelerator)
        {
            
            return;
        }
        AudioObj meng = Accelerator.GetComponent<AudioObj>();
        if (!meng)
        {
            return;
        }

        // The accelerator sound is handled first, then every other source in AudioList. On resume
        // each source is restarted with Play.
        if (pIsPuase)
        {
            meng.PauseAudio();
        }
        else
        {
            meng.PlayAudio();
        }

        foreach (var info in AudioManager.Instance.AudioList)
        {
            if (pIsPuase)
            {
                info.audioSource.audio.Pause();
            }
            else
            {
                info.audioSource.audio.Play();
            }
        }
    }

    /// <summary>
    /// Called every second by InvokeRepeating from StartGame. It re-checks story trigger conditions
    /// and refreshes the daily sign-in reward status.
    /// </summary>
    void StoryCheck()
    {
        StoryManager.RefreshCondition();
        UILogin.RefreshSignRewardStatus();
    }
}
