using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;

/// <summary>
/// The game's notices (公告) from the notice server, and the Base64 helpers Save uses for save
/// values that hold non-ASCII text.
/// </summary>
public class NoticeGlobal
{
    public static readonly NoticeGlobal Instance = new NoticeGlobal();

    private NoticeGlobal() { }

    /// <summary>
    /// The notices of the last answer, with their content parsed.
    /// </summary>
    public List<NoticeGetResponce> noticeList = new List<NoticeGetResponce>();

    private System.Action<httpReponceCode> ji;

    public event System.Action<httpReponceCode> noticeEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add { ji += value; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove { ji -= value; }
    }

    /// <summary>
    /// Asks the notice server (HttpUtility's address) through U3dWebClient; noticeEvent fires with
    /// the outcome.
    /// </summary>
    public void Net_get_notice()
    {
        Debug.Log("Start Net_get_notice");
        HttpRequest request = new HttpRequest();
        request.requestType = HttpRequestType.notice;
        request.type = U3dWebClient.get;
        request.callBack = Notice_callback;
        Main.webClient.BeginRequest(request);
    }

    /// <summary>
    /// The answer is {"err":0,"data":[notice, ...]}; each notice's content is a JSON list of
    /// ContentData, or plain text.
    /// </summary>
    private void Notice_callback(httpReponceCode code, string obj)
    {
        if (code == httpReponceCode.success)
        {
            Message<List<NoticeGetResponceRaw>> msg = JsonManager.StringToObject<Message<List<NoticeGetResponceRaw>>>(obj);
            List<NoticeGetResponce> list = new List<NoticeGetResponce>();
            if (msg != null && msg.data != null)
            {
                foreach (NoticeGetResponceRaw raw in msg.data)
                {
                    NoticeGetResponce notice = new NoticeGetResponce();
                    notice.id = raw.id;
                    notice.type = raw.type;
                    notice.title = raw.title;
                    notice.picture = raw.picture;
                    notice.url = raw.url;
                    if (raw.content != null && raw.content.StartsWith("["))
                    {
                        notice.content = JsonManager.StringToObject<List<ContentData>>(raw.content);
                    }
                    else
                    {
                        ContentData text = new ContentData();
                        text.str = raw.content;
                        notice.content = new List<ContentData>() { text };
                    }
                    list.Add(notice);
                }
            }
            noticeList = list;
            Debug.Log("notice_success " + noticeList.Count);
        }
        else
        {
            Debug.Log("notice_fail");
        }
        if (ji != null)
        {
            ji(code);
        }
    }

    /// <summary>
    /// True for a non-empty string of Base64 characters whose length is a multiple of 4 and that
    /// decodes. JSON text always fails this ('{' is no Base64 character).
    /// </summary>
    public static bool IsBase64Formatted(string pValue)
    {
        if (string.IsNullOrEmpty(pValue) || pValue.Length % 4 != 0)
        {
            return false;
        }
        try
        {
            Convert.FromBase64String(pValue);
            return true;
        }
        catch (FormatException)
        {
            return false;
        }
    }

    public static string DecodeBase64(string pValue)
    {
        return Encoding.UTF8.GetString(Convert.FromBase64String(pValue));
    }

    public static string EncodeBase64(string pValue)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(pValue));
    }
}
