/*
 * Keeps recording data for levels in static state. SetUploadInfo builds a one-item GKVideData from
 * the current level when it qualifies, and Save turns it into JSON and resets it to null.
 * UploadingGKVideo parses a "url@json" string, stamps each item with the url and appends it to a
 * pending list, which FinishUploading empties on success. GetVideoInfo first checks a url cache
 * keyed by level id; GetVideoInfoCallBack fills that cache and opens playback or shows a dialog.
 * PlayVideo plays an intro movie only while a PlayerPrefs flag is not yet 1.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;


#region record video
// 录像数据
public class GKVideoItem
{
    /// <summary>
    /// Copied from GKObject.gkId in SetUploadInfo.
    /// </summary>
    public int gkId;

    public string field; //required    string  标识号

    public string title; //required    string  标题

    /// <summary>
    /// SetUploadInfo stores 0 here for endless levels and condition.curCount for the others.
    /// </summary>
    public float value; //required    float   成绩数据

    public string unit; // required   string  单位

    public int sortType; //required   int 排序方式 ascend：0（成绩越小越前列） ，descend：1（成绩越大越靠前）

    /// <summary>
    /// Filled by UploadingGKVideo from the part of its input before '@'.
    /// </summary>
    public string url; //required    string  录像URL
}
// 存储体
public class GKVideData
{
    public List<GKVideoItem> fields;
}

public class GKVideo
{
    /// <summary>
    /// Built by SetUploadInfo and reset by Save, so Save does nothing unless SetUploadInfo has run
    /// since the last Save.
    /// </summary>
    private static GKVideData m_SaveVideData; //保存的数据
    /// <summary>
    /// Created on the first UploadingGKVideo call that gets past the format checks, and emptied
    /// only when FinishUploading sees success.
    /// </summary>
    private static List<GKVideoItem> m_UploadingList = null; //上传的数据
    /// <summary>
    /// Maps a level id to its video url; AddDic keeps the first url seen for each id.
    /// </summary>
    private static Dictionary<int, string> vedioUrlDic = new Dictionary<int, string>();
    static int selectGkId = 0;

    public static void Save()    //结束战斗后保存
    {
        if (m_SaveVideData == null) return;
        string tmpStr = JsonManager.ObjectToString(m_SaveVideData); //Json序列化
        m_SaveVideData = null;  //清空
    }

    public static void SetUploadInfo()
    {
        if (!GKManager.CurGKObject().CanRecNow()) return; //不符合的数据
        GKObject gkObject = GKManager.CurGKObject();
        if (gkObject.gkType == GKType.Race)
            return;

        // Every level type except endless must have reached the top level of its condition.
        if (gkObject.gkType != GKType.Endless)
        {
            if (!gkObject.condition.IsMaxLevel())
                return;
        }

        GKType type = gkObject.gkType;

        // Example: an endless level gives 0, and another level with curCount 12 gives 12.
        float upValue = gkObject.gkType == GKType.Endless ? 0f : gkObject.condition.curCount;

        // Replaces any pending data, so only the most recent qualifying battle is kept.
        m_SaveVideData = new GKVideData();  //创建
        m_SaveVideData.fields = new List<GKVideoItem>();
        GKVideoItem tmpItem = new GKVideoItem();
        tmpItem.gkId = gkObject.gkId;
        tmpItem.unit = gkObject.condition.unit; //requested
        tmpItem.sortType = (int)gkObject.condition.maxType; //requested
        tmpItem.value = upValue;
        m_SaveVideData.fields.Add(tmpItem);
    }

    public static void UploadingGKVideo(string pVideoData)
    {
        // Example: "u@{...}" splits into two parts and passes; an input holding a second '@'
        // splits into three parts and is dropped.
        string[] dataArray = pVideoData.Split('@');  //分隔
        if (dataArray.Length != 2)
            return;

        if (string.IsNullOrEmpty(dataArray[1]))
            return;

        if (m_UploadingList == null)
        {
            m_UploadingList = new List<GKVideoItem>();
        }

        string jsonStr = dataArray[1];
        // If the JSON gives null or has no fields, nothing is added, but the list has already been
        // created.
        GKVideData tmpVideoData = JsonManager.StringToObject<GKVideData>(jsonStr);

        if (tmpVideoData == null || tmpVideoData.fields == null)
        {
            return;
        }

        for (int i = 0; i < tmpVideoData.fields.Count; i++)
        {
            // Every item from one call gets the same url.
            tmpVideoData.fields[i].url = dataArray[0];
            m_UploadingList.Add(tmpVideoData.fields[i]);
        }

        string tmpStr = JsonManager.ObjectToString(m_UploadingList);

    }

    public static void FinishUploading(httpReponceCode code, string obj)
    {
        if (code == httpReponceCode.success)
        {
            // On any other code the items stay in the list.
            m_UploadingList.Clear();
        }
    }

    public static void OpenVideo(int gkId)  //播放
    {
    }

    /// <summary>
    /// A cached level goes straight to OpenVideo; otherwise a one-entry parameter list with the key
    /// "gkId" is built.
    /// </summary>
    public static void GetVideoInfo(int gkId)
    {
        // 各关卡信息，一个关卡请求一次
        if (vedioUrlDic.ContainsKey(gkId))
        {
            OpenVideo(gkId);
            return;
        }
        List<Dictionary<string, string>> dicList = new List<Dictionary<string, string>>();
        Dictionary<string, string> dic = new Dictionary<string, string>();

        dic.Add("gkId", gkId.ToString());
        dicList.Add(dic);
    }

    private static void GetVideoInfoCallBack(httpReponceCode code, string obj)
    {
        if (code == httpReponceCode.success)
        {
            Message<UploadVideoPostResponse> t = JsonManager.StringToObject<Message<UploadVideoPostResponse>>(obj);
            // Null data means the server has no recording for the level, so a dialog tells the
            // player instead.
            if (t.data == null)
            {
                Debug.Log("-Null-");
                UIManager.GetUI<UIDialog>(true).Show("确定", string.Empty, "该关卡没有上传录像", null, null);
            }
            else
            {
                Debug.Log("Info: GKId:" + t.data.gkId + "" + " Title:" + t.data.title + " Score:" + t.data.value);
                AddDic(t.data.gkId, t.data.url);
                OpenVideo(t.data.gkId);
            }
        }
        else
        {
            UIManager.GetUI<UIDialog>(true).Show("确定", string.Empty, "获取录像失败，请检查网络", null, null);
        }
    }

    public static void OpenVedioHandler(object[] pArgs)
    {
        // pArgs[0] must be a boxed int, or the unboxing throws InvalidCastException.
        int tmpGkId = (int)pArgs[0];
        GetVideoInfo(tmpGkId);
    }

    private static void AddDic(int gkId, string gkUrl)
    {
        if (!vedioUrlDic.ContainsKey(gkId))
        {
            vedioUrlDic.Add(gkId, gkUrl);
        }
    }
    //======播放片头
    public static bool PlayVideo()
    {
        const string key = "video";
        // PlayerPrefs.GetInt returns 0 for a missing key, so the first call goes on, and the flag
        // is set before playback so later calls return false.
        if (PlayerPrefs.GetInt(key) == 1)
            return false;
        PlayerPrefs.SetInt(key, 1);
        string videoPath = "ExportRes/StartCG0.mp4";
        // The Windows editor branch plays nothing; Android uses Handheld and every other platform
        // uses iPhoneUtils.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            Handheld.PlayFullScreenMovie(videoPath, Color.black, FullScreenMovieControlMode.Hidden);
        }
        else
        {
            iPhoneUtils.PlayMovie(videoPath, Color.black);
        }
        
        // Runs after every platform branch, including the editor one.
        UIGlobal.DirectPlay(4010);
        return true;
    }
}
#endregion
