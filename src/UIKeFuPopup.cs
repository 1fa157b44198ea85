/*
 * Popup where a code typed into the input is sent to GiftBagManager.DoGiveBag when the confirm
 * button is clicked. The input's value is saved on disable, and Clear empties it.
 */
using UnityEngine;

class UIKeFuPopup : UIPopup
{
    public UIInput input;
    public UIButton ConformBtn;
    bool isCached = false;
    public override void OnLoad()
    {

        base.OnLoad();
        EventDelegate.Add(ConformBtn.onClick, new EventDelegate.Callback(() =>
            {
                GetGift();
            }
        ));
    }

    void OnEnable()
    {
    }

    public void Show()
    {
        OnLoad();
        OnPopIn();
    }

    /// <summary>
    /// 发送激活码
    /// </summary>
    public void GetGift()
    {
        GiftBagManager.DoGiveBag(input.value);
    }

    void OnDisable()
    {
        input.SaveValue();
    }


    public void Clear()
    {
        input.value = string.Empty;
    }
}
