/*
 * Turns every Button under map, including inactive ones, into a UIEntry whose click passes the
 * button's GameObject name to ChangeUI. On load, adds a Map2DScroll to the map when the screen,
 * scaled to the 640 design height, is narrower than the 1136 design width. The scroll bounds are
 * plus and minus half of that shortfall.
 */
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 二维场景万事屋
/// </summary>
public class Scene2DBack : MonoBehaviour
{
    #region 背景入口
    List<UIEntry> entryes;
    #endregion

    public GameObject map;
    public float mapWidth;
    private Map2DScroll scroll;
    private bool isCached;

    void Awake()
    {
        Color hitColor = new Color(64, 0, 0);
        Transform parent = map.transform;
        Button[] buttons = parent.GetComponentsInChildren<Button>(true);
        entryes = new List<UIEntry>(6);

        foreach (Button item in buttons)
        {
            item.image.color = hitColor;

            UIEntry entry = new UIEntry(item.name, item, ChangeUI);
            entryes.Add(entry);
        }

        if (mapWidth <= 0)
        {
            RectTransform rect = map.GetComponent<RectTransform>();
            mapWidth = rect.localScale.x;
            print(mapWidth);
        }

        OnLoad();
    }

    public void OnLoad()
    {
        float half = 0;
        if (IsNeedScroll(out half))
        {
            scroll = map.AddComponent<Map2DScroll>();
            scroll.boundry.x = -half;
            scroll.boundry.y = half;
        }
    }

    private void ChangeUI(string name)
    {
        // The name Store opens UISellHub at 1; any other name is passed to UIChange as a UI name.
        if (name == "Store")
        {
            UISellHub.JumpTo(1);
        }
        else {
            UIChange.instance.ChangeTo(name);
        }
    }

    static public float GetScrollDistance()
    {
        //设计分辨率
        float modelWidth = 1136;
        float modelHeight = 640;

        //设计高度和当前高度的比
        float dd = modelHeight / UIManager.activeHeight;

        //按高度缩放后的宽度
        float mapWidthNew = UIManager.activeWidth * dd;

        //得到缩放后得 图片向左偏移的位移  
        float scalePT = (modelWidth - mapWidthNew) / 2;

        // Example: a 1024x768 screen gives 640/768 x 1024 = 853.3 and (1136 - 853.3) / 2 = 141.3,
        // while 1920x1080 gives about -0.9.
        return scalePT;
    }


    public bool IsNeedScroll(out float half)
    {
        half = GetScrollDistance();
        // An offset of 5 or less, including a negative one from a wider screen, leaves the map
        // without a scroll component.
        return half > 5;
    }

    /// <summary>
    /// 设置邮箱提示符号
    /// </summary>
    /// <param name="value"></param>
    public void MailHint(bool value)
    {
    }
}
