/*
 * Popup announcing a girl by GirlId: OnShow fills the name from localized text, loads her head
 * texture and starts the arrow's click animation, which OnHide stops. While enabled it listens for
 * EasyTouch taps and closes on any tap.
 */
using System;
using UnityEngine;

public class UIGirlMgr : PopupBase
{
    /// <summary>
    /// 女郎id；
    /// </summary>
    public int GirlId;

    /// <summary>
    /// 女郎名字
    /// </summary>
    public UILabel NameLabel;

    /// <summary>
    /// 闪烁箭头
    /// </summary>
    public Transform Arrow;

    /// <summary>
    /// 女郎头像
    /// </summary>
    public UITexture HeadTexture;

    private UIClick m_UIClick;
    void Start()
    {
    }

    public override void OnLoad()
    {
        base.OnLoad();
    }

    public override void OnShow()
    {
        base.OnShow();

        // Name holds a numeric text id; int.Parse below throws if it is not a number.
        string k = CsvTable<TechGirl>.GetRow(GirlId).Name;

        if (!string.IsNullOrEmpty(k))
        {
            string _content = MulLan.GetText(1035);
            // Text 1035 is a template whose {x} is replaced by the localized name.
            NameLabel.text = _content.Replace("{x}", MulLan.GetText(int.Parse(k)));
        }

        String _girlName = CsvTable<UnlockGirl>.GetRow(GirlId).Head;
        HeadTexture.mainTexture = Resources.Load("UnlockGirl/" + _girlName) as Texture2D;

        m_UIClick = new UIClick(Arrow);
        m_UIClick.Play();
    }

    public override void OnHide()
    {
        base.OnHide();
        if (m_UIClick != null)
        {
            m_UIClick.KillTweener();
        }
    }

    void OnEnable()
    {
        EasyTouch.On_SimpleTap += On_SimpleTap;
    }


    void OnDisable()
    {
        UnsubscribeEvent();
    }

    void OnDestroy()
    {
        UnsubscribeEvent();
    }

    /// <summary>
    /// Called from both OnDisable and OnDestroy; removing a handler that is not subscribed does
    /// nothing.
    /// </summary>
    void UnsubscribeEvent()
    {
        EasyTouch.On_SimpleTap -= On_SimpleTap;
    }

    /// <summary>
    /// EasyTouch处理的点击事件,
    /// </summary>
    /// <param name="gesture"></param>
    public void On_SimpleTap(Gesture gesture)
    {
        OnPopOut();
    }
}
