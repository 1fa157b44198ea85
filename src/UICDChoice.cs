/*
 * Timed yes/no popup: while it is shown, imgBar shrinks from its loaded width to zero over
 * duration seconds of real time, and the choice falls back to OnNo when time runs out. OnShow
 * starts the countdown and pauses the game through UIGlobal, and disabling the popup unpauses it.
 * UIIconChoice adds an icon and hint text that are set before popping in.
 */
using UnityEngine;

public class UICDChoice : PopupBase
{
    public GameObject btnYes;
    private bool isEnable;
    public UISprite imgBar;
    float full;
    float elpased;
    public int duration = 5;

    public override  void OnLoad()
    {
        base.OnLoad();
        // The bar's starting width is the full length it scales against.
        full = imgBar.width;

        UIButton button = btnYes.GetComponent<UIButton>();
        if (button != null)
        {
            EventDelegate.Add(button.onClick, OnYes);
        }
        else
        {
            UIEventListener.Get(btnYes).onClick += (GameObject obj) => OnYes();
        }

        if (btnYes.collider == null)
        {
            NGUITools.AddWidgetCollider(btnYes);
        }
    }


    public virtual void OnYes()
    {
        OnPopOut();
    }

    public virtual void OnNo()
    {
        OnPopOut();
    }

    public override void OnShow()
    {
        base.OnShow();
        EnableCD(true);
        UIGlobal.Pause(true);
    }

    protected virtual void Update()
    {
        if (!isEnable)
            return;
        elpased -= RealTime.deltaTime;
        // E.g. duration 5, full 200 and 2.5 seconds left give a width of 100.
        imgBar.width = Mathf.FloorToInt(elpased / duration * full);

        if (elpased <= 0)
        {
            // The countdown is switched off before OnNo so it cannot fire again on the next frame.
            EnableCD(false);
            OnNo();
        }
    }

    void EnableCD(bool value)
    {
        isEnable = value;
        if (value)
        {
            elpased = duration;
        }
        imgBar.cachedGameObject.SetActive(value);
    }
    protected virtual  void OnDisable()
    {
        UIGlobal.Pause(false);
    }

    public override void OnHide()
    {
        base.OnHide();
        EnableCD(false);
    }
}

public class UIIconChoice : UICDChoice
{
    public UISprite img;
    public UILabel lbHint;

    public void OnPopIn(string imgName, string msg, float scale = 1)
    {
        img.spriteName = imgName;
        img.MakePixelPerfect(scale);
        lbHint.text = msg;
        OnPopIn(-100000);
    }
}
