/*
 * Update prompt popup. Show fills the content label with version notes that are fetched once and
 * then cached. The update button opens the address in UpdateManager.m_AppUrl. Closing either quits
 * the game when an update is forced or advances loading progress, and then destroys the popup.
 */
using UnityEngine;

/// <summary>
/// 游戏版本更新 界面UI
/// </summary>
public class UIUpdateVersion : UIPopup
{
    public UILabel titleLabel;
    public UILabel contentLabel;

    private Vector3 srcPos;
    public UIButton m_BtnUpdate;

    /// <summary>
    /// Cache of the downloaded notes; an empty value means not fetched yet, so an empty download is
    /// fetched again on the next Show.
    /// </summary>
    private string m_VersionInfo = string.Empty;

    /// <summary>
    /// 载入
    /// </summary>
    public override void OnLoad()
    {
        base.OnLoad();
        closed += Close;
        EventDelegate.Add(m_BtnUpdate.onClick, () => { UpdateVersion(); });
    }

    /// <summary>
    /// UI活动状态的时候调用的方法
    /// </summary>
    void OnEnable()
    {
    }

    /// <summary>
    /// 修复界面碰撞 无法点击问题
    /// </summary>
    public void FixCollider()
    {
        contentLabel.ResizeCollider();
    }

    /// <summary>
    /// 显示游戏更新界面
    /// </summary>
    public void Show()
    {
        // Placeholder shown until the asynchronous fetch replaces it through the callback.
        contentLabel.text = "加载版本信息";

        GetVersionInfo((string text) =>
        {
            contentLabel.text = text; 
        });

        FixCollider();
        OnPopIn();
    }

    void GetVersionInfo(System.Action<string> action)
    {
        if (m_VersionInfo == string.Empty)
        {
            WWW www = null;

            // UpdateManager's singleton runs the request; the first callback builds it from
            // m_CdnUrl and the second reads the result.
            MonoSingleton<UpdateManager>.instance.StartCoroutine(() =>
            {
                Debug.Log("UpdateManager GetVersionInfo:" + MonoSingleton<UpdateManager>.instance.m_CdnUrl + "/versionInfo.txt");
                www = new WWW(MonoSingleton<UpdateManager>.instance.m_CdnUrl + "/versionInfo.txt");
                return www;
            }, () =>
            {

                if (!string.IsNullOrEmpty(www.error))
                {
                    Debug.LogError(www.error);
                }
                else
                {
                    Debug.Log(www.text);
                }
                // The text is cached and passed on even when an error was logged.
                m_VersionInfo = www.text;
                www.Dispose();
                action(m_VersionInfo);
            });
        }
        else
        {
            action(m_VersionInfo);
        }
    }

    /// <summary>
    /// 打开更新地址
    /// </summary>
    void UpdateVersion()
    {
        Application.OpenURL(MonoSingleton<UpdateManager>.instance.m_AppUrl);
    }

    /// <summary>
    /// 关闭更新界面
    /// </summary>
    void Close()
    {
        Debug.Log("取消更新"+ MonoSingleton<UpdateManager>.instance.m_isForceUpdate);
        if (MonoSingleton<UpdateManager>.instance.m_isForceUpdate)
        {
            Debug.Log("取消更新 Application.Quit()");
            Application.Quit();
            //退出游戏
        }
        else
        {
            LoadProgress.AddProgress(1, 0.1f);
        }
        // Called after either branch, so the popup is destroyed whether or not the game quits.
        UIGlobal.Destroy<UIUpdateVersion>();
    }
}
