/*
 * Keeps the registry of UI windows. LoadUI records a path under a name, and a window is
 * instantiated from Resources the first time it is requested by name. DoLoadUI parents the new
 * object under the UI camera, scales it by the root's scale, runs OnLoad and then Show or Hide,
 * and caches it by its UIBase type name. GetUIObject returns the cached window or loads it through
 * the path table, and DestroyUI removes both the object and its cache entry. Init must run before
 * any other call, because it creates these tables.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LoadUIData
{
    public string uiPath;
    public bool inShow;

    public LoadUIData(string pPath, bool pInShow)
    {
        uiPath = pPath;
        inShow = pInShow;
    }
}

public class UIManager : ManagerBase
{
    /// <summary>
    /// Single shared instance created at type initialization; the tables stay null until Init runs.
    /// </summary>
    public static readonly UIManager Instance = new UIManager();

    public static T GetUI<T>(bool isAutoLoad = true) where T : UIBase
    {
        return Instance.GetUIObject<T>(isAutoLoad);
    }

    private Transform m_UIRoot;
    private Transform m_UIContainer;
    public Dictionary<string, UIBase> m_UIDict;
    private List<LoadUIData> m_LoadUIDataList;
    private Dictionary<string, string> m_PathDict;

    //当前激活窗口的宽度
    public static int activeWidth;
    //当前激活窗口的高度
    public static int activeHeight;


    public override void Init()
    {
        m_UIRoot = GameObject.Find("UI Root").transform;
        m_UIContainer = m_UIRoot.FindChild("Camera");
        m_UIDict = new Dictionary<string, UIBase>();
        m_LoadUIDataList = new List<LoadUIData>();
        m_PathDict = new Dictionary<string, string>();

        UIRoot root = m_UIRoot.GetComponent<UIRoot>();
        if (root != null)
        {
            // Converts screen pixels to UIRoot units; activeHeight 320 on a 640x1280 screen gives
            // ratio 0.5, so activeWidth is 320 and activeHeight 640.
            float ratio = (float)root.activeHeight / Screen.height;
            activeHeight = Mathf.CeilToInt(Screen.height * ratio);
            activeWidth = Mathf.CeilToInt(Screen.width * ratio);
            Debug.Log(string.Format("宽度={0}，高度={1}", activeWidth, activeHeight));
        }
    }

    /// <summary>
    /// 加载界面
    /// </summary>
    public void LoadUI(string pUIPath, bool pShow = false)
    {
        // Each call appends, so registering the same path twice leaves two list entries while the
        // name table keeps one.
        m_LoadUIDataList.Add(new LoadUIData(pUIPath, pShow));

        string name = ToolDispose.GetLastName(pUIPath);
        m_PathDict[name] = pUIPath;

        // With pShow true the window is instantiated and shown immediately instead of waiting for
        // a request.
        if (pShow)
        {
            DoLoadUI(pUIPath, true);
        }
    }

    /// <summary>
    /// 开启加载
    /// </summary>
    public void StartLoadAllUI()
    {
        UIDispose.LoadAllUI();
    }

    public UIBase DoLoadUI(string pUIPath, bool pShow = false)
    {
        UnityEngine.Object obj = Resources.Load(pUIPath);
        if (obj == null)
        {
            return null;
        }
        GameObject uiGo = UnityEngine.Object.Instantiate(obj) as GameObject;
        if (uiGo == null)
        {
            return null;
        }
        uiGo.transform.parent = m_UIContainer;

        // Only the x component of the root's scale is applied, to all three axes of both scale and
        // position.
        Vector3 scale = uiGo.transform.localScale * m_UIRoot.localScale.x;
        Vector3 pos = uiGo.transform.localPosition * m_UIRoot.localScale.x;

        uiGo.transform.localScale = scale;
        uiGo.transform.localPosition = pos;

        UIBase uiBase = uiGo.GetComponent<UIBase>();
        if (uiBase != null)
        {
            uiBase.OnLoad();
        }
        if (uiBase != null)
        {
            // Show returns early on an already active object, so a prefab saved as active gets no
            // OnShow call here.
            if (!pShow)
            {
                uiBase.Hide();
            }
            else
            {
                uiBase.Show();
            }
        }
        string name = uiBase.GetType().ToString();
        // The cache key is the component's runtime type name, so a request by name finds a loaded
        // window only when that name matches the type.
        m_UIDict[uiBase.GetType().ToString()] = uiBase;
        return uiBase;
    }

    /// <summary>
    /// 获得一个窗体,如果窗体加载
    /// </summary>
    public T GetUIObject<T>(bool isAutoLoad) where T : UIBase
    {
        // Uses the full type name of T as the lookup name.
        string uiName = typeof(T).ToString();

        UIBase ui = GetUIObject(uiName, isAutoLoad);
        if (ui == null)
        {
            return null;
        }
        return ui as T;
    }

    public static UIBase GetUIObject(string uiName, bool autoLoad = true)
    {
        UIBase ui = null;
        if (!Instance.m_UIDict.TryGetValue(uiName, out ui))
        {
            if (autoLoad)
            {
                string path = string.Empty;
                // A name with no registered path returns null without loading anything.
                if (Instance.m_PathDict.TryGetValue(uiName, out path))
                {
                    ui = Instance.DoLoadUI(path, false);
                }
            }
        }
        return ui;
    }

    public static void DestroyUI(string uiName)
    {
        var ui = GetUIObject(uiName, false);
        if (ui != null)
        {
            GameObject.Destroy(ui.gameObject);
        }
        ui = null;
        // The cache entry is removed even when no window was found, so a later request loads it
        // again from its path.
        Instance.m_UIDict.Remove(uiName);
    }
}
