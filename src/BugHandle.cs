using UnityEngine;

public class BugHandle : MonoBehaviour
{
    const string BuglyAppIDForiOS = "YOUR_IOS_APP_ID";
    const string BuglyAppIDForAndroid = "YOUR_ANDROID_APP_ID";

    void InitBuglySDK()
    {
        BuglyAgent.ConfigDebugMode(false);

        //IOS和Android分别使用不同参数初始化
#if UNITY_IPHONE
        BuglyAgent.InitWithAppId(BuglyAppIDForiOS);
#elif UNITY_ANDROID
        BuglyAgent.InitWithAppId(BuglyAppIDForAndroid);
#endif

        //启用堆栈捕获功能
        BuglyAgent.EnableExceptionHandler();

        BuglyAgent.PrintLog(LogSeverity.LogInfo, "Init the bugly sdk");
    }

    // Use this for initialization
    void Start()
    {
        BuglyAgent.PrintLog(LogSeverity.LogInfo, "BugHandle Start()");

        InitBuglySDK();

        BuglyAgent.PrintLog(LogSeverity.LogWarning, "Init bugly sdk done");
    }
}
