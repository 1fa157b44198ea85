using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 公告界面: one row per notice of NoticeGlobal, with its title and text, and its picture for the
/// picture notices (cached under the local folder by Main).
/// </summary>
public class UINotice : UIBase
{
    public UIGrid grid;
    // 公告条目模板: 子物体 Title, Content (UILabel), Img (UITexture)
    public GameObject itemPrefab;

    private List<GameObject> m_Items = new List<GameObject>();

    /// <summary>
    /// The folder that notice pictures are cached in, as a file path ending in '/'.
    /// </summary>
    public static string GetPathOfLocalFileForRealPath()
    {
        return Application.persistentDataPath + "/";
    }

    /// <summary>
    /// The same folder as a URL for WWW.
    /// </summary>
    public static string GetPathOfLocalFileForWWW()
    {
        return "file://" + GetPathOfLocalFileForRealPath();
    }

    public static string GetStreamingAssetForWWW()
    {
        return "file://" + Application.streamingAssetsPath + "/";
    }

    public void RegristerNoticeEvent()
    {
        NoticeGlobal.Instance.noticeEvent += Notice_callBack;
    }

    private void Notice_callBack(httpReponceCode code)
    {
        if (code == httpReponceCode.success)
        {
            RefreshNoticeBoard();
        }
    }

    public void RefreshNoticeBoard()
    {
        foreach (GameObject item in m_Items)
        {
            Destroy(item);
        }
        m_Items.Clear();
        foreach (NoticeGetResponce notice in NoticeGlobal.Instance.noticeList)
        {
            GameObject item = NGUITools.AddChild(grid.gameObject, itemPrefab);
            item.SetActive(true);
            item.transform.Find("Title").GetComponent<UILabel>().text = notice.title;
            string content = string.Empty;
            foreach (ContentData data in notice.content)
            {
                // NGUI colour code, e.g. [ff0000]text[-]
                content += string.IsNullOrEmpty(data.color) ? data.str : "[" + data.color + "]" + data.str + "[-]";
            }
            item.transform.Find("Content").GetComponent<UILabel>().text = content;
            UITexture img = item.transform.Find("Img").GetComponent<UITexture>();
            img.enabled = false;
            if (notice.type != (int)NoticeType.TextNoticeType && !string.IsNullOrEmpty(notice.picture))
            {
                Main.Instance.LoadLocalImgInNoticeUi(notice, img);
            }
            m_Items.Add(item);
        }
        grid.Reposition();
    }
}
