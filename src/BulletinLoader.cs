/*
 * Loads the announcement XML and registers its title and content as the Bulletin entry in
 * InfoPopControl. Begin always reads the copy in persistent storage first, seeding it from a
 * bundled asset when it is absent. When the network is reachable, Begin then starts a coroutine
 * that downloads a language-specific XML. Both paths compare XML ids, store the new version in the
 * login save data and set isNeedReflesh. Pop checks that flag before showing the popup, while
 * DirectPop only needs isLoaded.
 */
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using UnityEngine;

public class BulletinLoader : MonoBehaviour
{
    private const int None = -1;

    public static BulletinLoader Instance;
    private bool isNeedReflesh;
    private bool isBtnEnable;
    private int offlineID = -1;
    private bool isLoaded;
    private string url;

    string gongGaoFile = string.Empty;   // 公告文件保存地址

    void Awake()
    {
        Instance = this;
    }

    IEnumerator GetNetContent()
    {
        WWW www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            ToolLog.LogError(LogUser.All, "加载公告错误: " + www.error);
            yield return null;
        }
        else
        {
            string xml = AssetDispose.GetTextWithoutBOM(www.bytes);
            if (string.IsNullOrEmpty(xml))
            {
                yield return null;
            }

            XmlNode root = XMLManager.GetRootNode(xml);
            if (root == null)
            {
                yield return null;
            }
            else
            {
                int onlineID = XMLManager.GetInt(root, "id", 0);
                // The online id is compared with the offline id, not the saved version. It is ORed
                // in, so a refresh that LoadOffline already flagged is kept.
                bool isNewOnline = onlineID != offlineID;
                isNeedReflesh |= isNewOnline;

                if (isNewOnline)
                {
                    Save.GetLoginData().gongGaoVer = onlineID;
                    AnalysisXml(root);
                    // gongGaoFile was set by LoadOffline, which Begin runs before starting this
                    // coroutine, so the downloaded XML replaces the persistent copy.
                    SaveToBendi(xml);
                }

                isLoaded = true;
            }
        }
    }

    private void AnalysisXml(XmlNode root)
    {
        UIBulletin ui = UIManager.GetUI<UIBulletin>(true);
        // A missing fontSize gives 30; the ContentFontSize setter turns a value of 0 or below into
        // 25.
        ui.ContentFontSize = XMLManager.GetInt(root, "fontSize", 30);

        PopInfo info = new PopInfo();
        info.title = XMLManager.GetStr(root, "title", string.Empty);
        info.content = XMLManager.GetStr(root, "content", string.Empty);
        // This replaces any Bulletin entry already stored, so when the ids differ the online
        // content takes the place of the offline content.
        InfoPopControl.instance.Load(info, InfoPopType.Bulletin);
    }

    private void LoadOffline()
    {
        gongGaoFile = Application.persistentDataPath + "/GongGao.xml";
        bool have = File.Exists(gongGaoFile);
        string xml = string.Empty;
        // On first run the bundled asset is copied into persistent storage; later runs read the
        // stored copy, which the online fetch may have rewritten.
        if (!have)
        {
            string path = "GongGao/GongGao.xml";
            AssetResOut res = AssetManager.GetFinishLoadAsset(path);
            if (res != null)
            {
                xml = res.GetText();
                File.WriteAllText(gongGaoFile, xml);
            }
        }

        xml = File.ReadAllText(gongGaoFile, Encoding.UTF8);
        XmlNode root = XMLManager.GetRootNode(xml);

        if (root != null)
        {
            offlineID = XMLManager.GetInt(root, "id", None);
            AnalysisXml(root);
        }

        LoginSave save = Save.GetLoginData();
        // Example: a stored version of 3 and an offline id of 4 flag a refresh and store 4; equal
        // values leave the flag false.
        isNeedReflesh = offlineID != save.gongGaoVer;
        isLoaded = true;

        if (isNeedReflesh)
        {
            save.gongGaoVer = offlineID;
        }
    }

    public void Begin()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            LoadOffline();
        }
        else
        {

            // LoadOffline runs first even when online, so gongGaoFile and offlineID are set before
            // the download compares and saves. The url then comes from the environment variable
            // or, when it is unset, from Config.GongGaoUrl.
            LoadOffline();
            // GAME_BULLETIN_URL points the announcement at another server (the stand-in on this machine).
            url = System.Environment.GetEnvironmentVariable("GAME_BULLETIN_URL") ?? Config.GongGaoUrl;

            if (MulLan.now != Language.SimpleChinese)
            {
                // Example: English inserts _en before the last dot, so a name ending notice.xml
                // becomes notice_en.xml; any other language except Simplified Chinese gets _hk.
                string channel = (MulLan.now != Language.English) ? "_hk" : "_en";
                int pos = url.LastIndexOf('.');
                url = url.Insert(pos, channel);
            }

            StartCoroutine(GetNetContent());
        }

    }

    public void Pop()
    {
        if (!isNeedReflesh) return;
        PopNow();
    }
    private static void PopNow()
    {
        InfoPopControl.instance.Pop(InfoPopType.Bulletin);
    }
    //直接
    public void DirectPop()
    {
        if (isLoaded) PopNow();
    }

    //保存最新公告到本地
    private void SaveToBendi(string xml)
    {
        if (!string.IsNullOrEmpty(gongGaoFile))
        {
            File.WriteAllText(gongGaoFile, xml, Encoding.UTF8);
        }
    }
}
