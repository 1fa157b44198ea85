/*
 * Bridges game payments and platform calls to an Android activity through a MonoBehaviour
 * singleton that is created lazily. Static wrappers such as TryPay and SendEvent go through
 * GetInstance, which builds the component and runs Init. Others, such as Login, PayFailed and
 * PaySuccess, read m_Instance directly, so GetInstance must already have run. A payment starts in
 * DoPay, which records the pay code, handler and arguments, sets m_InPaying, and then bills either
 * through PayData or through the activity's pay method. It ends in DoFinishPay, which is reached
 * from the success and failure entry points; it restores the pause state, invokes the handler and
 * clears the stored payment.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AndroidSDK : MonoBehaviour
{
    /// <summary>
    /// Set by GetInstance; static members that use it without calling GetInstance need it to be set
    /// already.
    /// </summary>
    private static AndroidSDK m_Instance = null;
    /// <summary>
    /// When true, DoPay bills through PayData, and PayData.GetPayCode swaps in the table's JD_CODE.
    /// When false, the activity's pay method gets the plain code.
    /// </summary>
    public static bool IsYDJD = false;
    /// <summary>
    /// True from an accepted DoPay until DoFinishPay or ClearPayMsg runs; while it is set, further
    /// TryPay calls return false.
    /// </summary>
    private bool m_InPaying;
    /// <summary>
    /// The arguments given to TryPay: element 0 is the pay code, and the whole array is handed back
    /// to m_PayHandle when the payment ends.
    /// </summary>
    private object[] m_Args;
    private PayHandle m_PayHandle;
    private int m_CurDis;
    /// <summary>
    /// The current Unity activity, fetched in Init; every Java call goes through it.
    /// </summary>
    private AndroidJavaObject m_JarOj;
    private string m_PayResult = string.Empty;
    public static AndroidSDK GetInstance()
    {
        // Reuses a GameObject named AndroidObject if one exists, but adds a new AndroidSDK
        // component to it, so Init runs once per created instance.
        if (m_Instance == null)
        {
            GameObject go = GameObject.Find("AndroidObject");
            if (go == null)
            {
                go = new GameObject("AndroidObject");
            }
            m_Instance = go.AddComponent<AndroidSDK>();
            m_Instance.Init();
        }
        return m_Instance;
    }
    public static bool isPaying
    {
        get
        {
            return GetInstance().m_InPaying;
        }
    }
    //try to pay
    public static bool TryPay(bool pPuase, PayHandle pPayHandle, params object[] pArgs)
    {
        // Returns true only when the request was started, not when it succeeded; the outcome
        // arrives later through the PayHandle.
        return GetInstance().DoPay(pPuase, pPayHandle, pArgs);
    }
    //Send Event
    public static void SendEvent(string pEventKey)
    {
        GetInstance().DoSendEvent(pEventKey);
    }

    public static string GetApkKey()
    {
        return GetInstance().GetApkKeyId();
    }

    public static string GetPackeName()
    {
        return GetInstance()._GetPackeName();
    }

    public static void SendRecord(string pRecordKey, int pAddValue)
    {
        GetInstance().DoSendRecord(pRecordKey, pAddValue);
    }

    public static void SendPush()
    {
    }

    public static void CancelPush()
    {
        GetInstance().DoCancelPush();
    }
    public static void SendPushOfTime(int pAfterTime)
    {
        GetInstance()._SendPushOfTime(pAfterTime);
    }
    public static void PayFailed(string pFailMsg = "")
    {
        // Ends the current payment as failed and, unless the UIGame screen is showing, pops a
        // message built from text 1035 and pFailMsg.
        m_Instance.DoFinishPay(false, m_Instance.m_CurPayCode);
        if (!UIManager.GetUI<UIGame>().InShowing())
        {
            InfoPopControl.instance.Pop(MulLan.GetText(1035), pFailMsg);
        }
    }
    public static void PaySuccess(string pSuccessMsg = "")
    {
        m_Instance.DoFinishPay(true, m_Instance.m_CurPayCode);
    }
    void PayFailedAndroid(string pFailMsg = "")
    {
        // Finishes the payment the same way as PayFailed, but shows no popup.
        m_Instance.DoFinishPay(false, m_Instance.m_CurPayCode);
    }
    void PaySuccessAndroid(string pSuccessMsg = "")
    {
        m_Instance.DoFinishPay(true, m_Instance.m_CurPayCode);
    }
    void initAF()
    {
        Debug.Log("AF init");
        m_JarOj.Call("init");
    }
    void PayControlCallBack(string result)
    {
        // A non-empty result is stored under GiftPopRuleData and the prefs are saved before
        // GiftBagPopManager parses the pop rules. An empty result leaves the stored data as it
        // was.
        if (string.IsNullOrEmpty(result))
        {
            Debug.Log("No server Json!");
            return;
        }
        else
        {
            Debug.Log(" Json: " + result);
            PlayerPrefs.SetString("GiftPopRuleData", result);
            PlayerPrefs.Save();
            GiftBagPopManager.Instance.AnalysisPopRuleData();
        }
    }
    
    public delegate void PayCallBack(string result);
    /// <summary>
    /// Holds the single pending callback for Pay: each assignment replaces any earlier one, and
    /// CallBack clears it after one use.
    /// </summary>
    private event PayCallBack payCallBack;
#region android function

    public void Pay(string payCode, PayCallBack paycallback)
    {
        payCallBack = paycallback;
        m_JarOj.Call("pay", payCode);
    }
    public void More()
    {
        try
        {
            m_JarOj.Call("more");
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }
    void CallBack(string result)
    {
        Debug.Log("pay result: " + result);
        string code;
        // "2000" becomes "Success" and finishes the payment as succeeded, while "2002" becomes
        // "Cancel" and finishes it as failed. Any other string is passed on unchanged without
        // finishing the payment, so m_InPaying stays set. The mapped string then goes to the
        // pending callback once.
        switch (result)
        {
            case "2000":
                code = "Success";
                PaySuccessAndroid(code);
                break;
            case "2002":
                code = "Cancel";
                PayFailedAndroid(code);
                break;
            default:
                code = result;
                break;
        }
        if (payCallBack != null)
        {
            payCallBack(code);
            payCallBack = null;
        }
    }
    /// <summary>
    /// 退出游戏调用AF退出
    /// </summary>
    public void ExitGameAF()
    {
        m_JarOj.Call("exit");
    }
    void ExitGameCallBack(string result)
    {
        // Only "3000" quits the application; "3001" and "3002" are just logged, and any other
        // value does nothing.
        if (result == "3000")
        {
            Debug.Log(result + "  退出成功");
            Application.Quit();
        }
        else if (result == "3001")
        {
            Debug.Log(result + "  退出失败");
        }
        else if (result == "3002")
        {
            Debug.Log(result + "  取消退出");
        }
    }
    
    public static void TryReLogin()
    {
        m_Instance._TryReLogin();
    }
    public static void Login()
    {
        m_Instance._Login();
    }
    public static void LevelUp(int pLevel, string pUserId)
    {
        m_Instance._LevelUp(pLevel, pUserId);
    }
    public static void StartGame()
    {
        m_Instance._StartGame();
    }
    public static void ExitGame()
    {
        m_Instance._ExitGame();
    }
    private void Init()
    {
        // The event list must exist before InvokeRepeating starts TrySendEvent and before any
        // DoSendEvent call. The first tick comes after one second, then one comes every half
        // second.
        m_EventList = new List<string>();
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        m_JarOj = jc.GetStatic<AndroidJavaObject>("currentActivity");
        initAF();
        InvokeRepeating("TrySendEvent", 1, 0.5f);
    }
    void Update()
    {
    }
    string m_CurPayCode;
    bool m_Puase;
    private bool DoPay(bool pPuase, PayHandle pPayHandle, object[] pArgs)
    {
        // Rejects a null handler or null args, and any request made while another is in progress;
        // both return false. pArgs[0] must be a string, because it is cast directly.
        if (pPayHandle == null || pArgs == null)
        {
            Debug.LogError("PayHandle is none or args is none");
            return false;
        }
        if (m_InPaying)
        {
            Debug.LogWarning("InPaying");
            return false;
        }
        // m_Puase remembers whether this payment paused the game, so that DoFinishPay knows
        // whether to resume.
        m_Puase = pPuase;
        if (m_Puase)
        {
            Main.Puase(true, true);
        }
        string pPayCode = (string)pArgs[0];
        m_CurPayCode = pPayCode;
        m_PayHandle = pPayHandle;
        m_Args = pArgs;
        m_InPaying = true;
        long userId = Save.GetNetData().GetMyId();
        StoreItem pStoreItem = UISellHub.Store.getCurItem();
        TimeSpan sp = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        long utcTime = (long)sp.TotalMilliseconds;

        Debug.Log("userId.ToString():" + userId.ToString() +
                         " item.ID:" + pStoreItem.ID.ToString() +
                         " item.Name:" + MulLan.GetText(pStoreItem.Name));
        // The activity route receives the raw pay code; only the PayData route translates it
        // through GetPayCode.
        if (AndroidSDK.IsYDJD)
        {
            PayData.Billing(pPayCode);
        }
        else
        {
            GetInstance().Pay(m_CurPayCode, null);
        }
        return true;
    }

    private void DoFinishPay(bool pSucceed, string pPayResult)
    {
		// Resumes a pause made by DoPay: on failure it always resumes, and on success it resumes
		// only when the UIGame screen is not showing.
		if (m_Puase && !pSucceed)
		{
			Main.Puase(false,true);
		}
		else if(m_Puase && !UIManager.GetUI<UIGame>().InShowing())
        {
			Main.Puase(false,true);
        }
        m_InPaying = false;
		// A result code that differs from m_CurPayCode turns the outcome into a failure. On
		// success, both the code and "pay_" plus the code are queued, so "gold1" queues "gold1"
		// and then "pay_gold1", and the save is written.
		if(!m_CurPayCode.Equals( pPayResult))
		{
			pSucceed = false;
			Debug.LogError("Pay Erro:"+pPayResult);
		}
        m_PayHandle(pSucceed, m_Args);
        DoSendEvent(pPayResult);
        if (pSucceed)
        {
            DoSendEvent("pay_" + pPayResult);
            Save.SaveData();
        }
        ClearPayMsg();
    }
    private void ClearPayMsg()
    {
        // Resets the payment state so the next TryPay is accepted; m_CurPayCode is kept.
        m_Args = null;
        m_PayHandle = null;
        m_InPaying = false;
        m_Puase = false;
    }

    public void OnBillingResult(string result)
    {
    }
    List<string> m_EventList;
    private void DoSendEvent(string pEventKey)
    {
        // Only queues the key; TrySendEvent takes keys from the front of the queue, one per tick.
        m_EventList.Add(pEventKey);
    }
    private void DoSendRecord(string pRecordKey, int pAddValue)
    {
    }
    private void DoSendPush()
    {
    }
    private void DoCancelPush()
    {
    }
    private void _SendPushOfTime(int pAfterTime)
    {
    }
    void TrySendEvent()
    {
        if (m_EventList.Count <= 0)
        {
            return;
        }
        string pEvent = m_EventList[0];
        m_EventList.RemoveAt(0);
    }
    string GetApkKeyId()
    {
        return Main.APK_Key;
    }
    string _GetPackeName()
    {
        return string.Empty;
    }

    #endregion

    #region sdk function

    private void _TryReLogin()
    {
    }
    void _Login()
    {
    }
    public void LoginResoult(string pMsg)
    {
        SDKManager.LoginResult(pMsg);
    }
    public void OnUploadCompleted(string pMsg)
    {
        GKVideo.UploadingGKVideo(pMsg);
    }
    void _LevelUp(int pLevel, string pUserId)
    {
    }
    void _StartGame()
    {
    }
    /// <summary>
    /// 退出游戏
    /// </summary>
    private void _ExitGame()
    {
        // Asks the activity to exit; the game quits only if ExitGameCallBack later receives
        // "3000".
        m_Instance.ExitGameAF();
    }

    #endregion
}
