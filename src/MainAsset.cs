using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Start-up loading. CheckNoticeNetData (Main.Start) asks the notice server early; LoadMainAsset
/// (after the logo) puts every data file into AssetCache as text, waits for the notice answer and
/// then hands over to Main.LoadNoticePicData, which loads the notice pictures and starts the game.
/// Loading weights of the start: data files 0.5, notice pictures 0.2, then StartGame, the screens
/// and the version check 0.1 each.
/// </summary>
public class MainAsset
{
    private static bool m_HasNoticeData = false;

    /// <summary>
    /// Asks for the notices; those with a picture go into Main.NeedLoadNgrList. A failed request
    /// leaves the list empty.
    /// </summary>
    public static void CheckNoticeNetData()
    {
        m_HasNoticeData = false;
        NoticeGlobal.Instance.noticeEvent += OnNoticeData;
        NoticeGlobal.Instance.Net_get_notice();
    }

    private static void OnNoticeData(httpReponceCode pCode)
    {
        NoticeGlobal.Instance.noticeEvent -= OnNoticeData;
        if (pCode == httpReponceCode.success)
        {
            foreach (NoticeGetResponce notice in NoticeGlobal.Instance.noticeList)
            {
                if (!string.IsNullOrEmpty(notice.picture))
                {
                    Main.Instance.NeedLoadNgrList.Add(notice);
                }
            }
        }
        m_HasNoticeData = true;
    }

    /// <summary>
    /// The tables (CsvDispose.GetCsvFilePaths) and the XML files that the managers read from
    /// AssetCache, kept for the whole game.
    /// </summary>
    public static void LoadMainAsset()
    {
        List<string> pathList = CsvDispose.GetCsvFilePaths();
        pathList.Add("Config/Environment.xml");
        pathList.Add("Config/Track.xml");
        pathList.Add("Config/Score.xml");
        pathList.Add("Item/Item.xml");
        pathList.Add("GongGao/GongGao.xml");
        AssetManager.LoadBatchAsync(pathList, AssetGroup.Forever, FinishLoadMainAsset);
    }

    private static void FinishLoadMainAsset(float pProgress, params object[] pArgs)
    {
        LoadProgress.AddProgress(pProgress, 0.5f);
        if (pProgress >= 1)
        {
            Main.Instance.StartCoroutine(WaitNoticeData());
        }
    }

    private static IEnumerator WaitNoticeData()
    {
        while (!m_HasNoticeData)
        {
            yield return null;
        }
        if (Main.Instance.NeedLoadNgrList.Count <= 0)
        {
            // No pictures to load: their share of the loading is done.
            LoadProgress.AddProgress(1f, 0.2f);
        }
        Main.Instance.LoadNoticePicData();
    }
}
