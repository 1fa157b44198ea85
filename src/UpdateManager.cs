using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 版本更新检查. versionInfo.txt under m_CdnUrl holds the newest version on its first line
/// ("1.1", or "1.1 force" when the old version may no longer be played), then the text that
/// UIUpdateVersion shows. Another version than CurrentBundleVersion.version opens UIUpdateVersion;
/// the same one, or no file (no CDN set, off line), lets start-up go on. The settings GAME_CDN_URL
/// and GAME_APP_URL give the CDN and the app's page (the stand-in on this machine).
/// </summary>
public class UpdateManager : MonoSingleton<UpdateManager>
{
    public string m_CdnUrl = Environment.GetEnvironmentVariable("GAME_CDN_URL") ?? string.Empty;
    public string m_AppUrl = Environment.GetEnvironmentVariable("GAME_APP_URL") ?? string.Empty;
    public bool m_isForceUpdate;

    public void CheckVersionUpdate()
    {
        if (string.IsNullOrEmpty(m_CdnUrl))
        {
            LoadProgress.AddProgress(1, 0.1f);
            return;
        }
        WWW www = null;
        StartCoroutine(() =>
        {
            www = new WWW(m_CdnUrl + "/versionInfo.txt");
            return www;
        }, () =>
        {
            string[] version = string.IsNullOrEmpty(www.error) ? www.text.Split('\n')[0].Trim().Split(' ') : new string[] { string.Empty };
            if (version[0] == string.Empty || version[0] == CurrentBundleVersion.version)
            {
                Debug.Log("UpdateManager no update " + www.error);
                LoadProgress.AddProgress(1, 0.1f);
                return;
            }
            m_isForceUpdate = version.Length > 1 && version[1] == "force";
            UIManager.GetUI<UIUpdateVersion>(true).Show();
        });
    }

    /// <summary>
    /// Runs pBegin, waits for what it returns (a WWW, a WaitForSeconds, ...) as a coroutine yield
    /// does, then runs pEnd.
    /// </summary>
    public Coroutine StartCoroutine(Func<object> pBegin, Action pEnd)
    {
        return StartCoroutine(DoCoroutine(pBegin, pEnd));
    }

    private IEnumerator DoCoroutine(Func<object> pBegin, Action pEnd)
    {
        yield return pBegin();
        pEnd();
    }
}
