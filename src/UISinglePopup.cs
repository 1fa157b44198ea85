/*
 * Single-item popup that either shows a reward (get mode) or offers a gift bag purchase (buy
 * mode). Each Show overload fills the content, hooks Closed to the closed callback raised by the
 * close button, and pops in. The first enable builds gift bag pop objects from the GiftPopData
 * rows for "TaskUI" and configures them with GiftBagPopManager rules. When a get popup closes with
 * RewWardType 2, the first bag allowed to pop turns the same window into a purchase offer, and
 * confirming it calls Buy.
 */
using System;
using System.Collections.Generic;

using Assets.Scripts.GiftBagPopObject;
using UnityEngine;

public class UISinglePopup : PopupBase
{
    // 弹出类型
    private enum PopUPType
    {
        PopupGet,
        PopupBuy
    }

    public BagContent content;

    //小窗口标题
    public UILabel lbTitle;
    public UIButton closeBtn;
    public UIButton CancleBtn;
    private Vector3 contentSrcPos;

    private Transform contentTrans;

    /// <summary>
    /// Raised by the close button. It runs Closed in get mode and Buy in buy mode.
    /// </summary>
    public Action closed;

    private bool paused;

    public UILabel LBClose;

    private int m_ItemID;

    private PopUPType m_PopUpType;

    /// <summary>
    /// When set to 2, the next get-mode close checks the gift bags and resets this to -1.
    /// </summary>
    public int RewWardType = -1;

    //礼包界面任务奖励   
    private List<GiftBagPopObject> m_GiftBagPopObjects;

    private bool m_IsCached = false;

    public override void OnLoad()
    {
        base.OnLoad();
        EventDelegate.Add(closeBtn.onClick, () =>
        {
            if (closed != null)
            {
                closed();
            }
        });
        // Closes without raising closed, so no purchase starts.
        EventDelegate.Add(CancleBtn.onClick, CancleUI);
    }

    public override void OnHide()
    {
        OnPopOut();//隐藏界面 播放隐藏动画
        base.OnHide();
    }

    void OnEnable()
    {
        if (!m_IsCached)
        {
            m_GiftBagPopObjects = new List<GiftBagPopObject>();
            Dictionary<int, GiftPopData> giftPopDatas = CsvTable<GiftPopData>.GetTable();

            foreach (var item in giftPopDatas)
            {
                if (item.Value.GfitPopUIName == "TaskUI")
                {
                    GiftBagPopObject one = new GiftBagPopObject(item.Value);
                    m_GiftBagPopObjects.Add(one);

                    // With no rules map the loop stops after the first matching row, so only one
                    // object is built and it keeps its defaults.
                    if (GiftBagPopManager.Instance.m_GiftPopRulesMap == null)
                        break;

                    foreach (var i in GiftBagPopManager.Instance.m_GiftPopRulesMap)
                    {
                        // Every rule is applied to every object in map order, so later rules
                        // override earlier ones. Type 15 with popRule 0 disables the object,
                        // popRule 1 enables it only if it is bag 21, and popRule 2 only if it is
                        // bag 22. Type 20 sets the maximum pop interval.
                        if (i.Value.type == 15)
                        {
                            if (i.Value.popRule == 0)
                            {
                                one.m_IsEnable = false;
                            }
                            else if (i.Value.popRule == 1)
                            {
                                if (one.GiftBagID == 21)
                                    one.m_IsEnable = true;
                            }
                            else if (i.Value.popRule == 2)
                            {
                                if (one.GiftBagID == 22)
                                    one.m_IsEnable = true;
                            }
                        }
                        else if (i.Value.type == 20)
                        {
                            one.setPopMaxInterval(i.Value.popRule);
                        }
                    }
                }
            }
            m_IsCached = true;
        }


        // Reset on each enable because RefleshUI replaces both texts for buy mode.
        lbTitle.text = string.Format("恭喜你，获得");
        LBClose.text = string.Format("确定");

        // Pauses the UI when game time is already stopped. OnDisable releases the pause whenever
        // multiple pops are not active, whether or not this popup set it.
        paused = Time.timeScale <= 0f;

        if (paused)
        {
            UIGlobal.Pause(true);
        }
    }

    private void OnDisable()
    {
        if (!PopupControl.instance.isMultiPops)
        {
            UIGlobal.Pause(false);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
    }

    public void Show(PropNode data)
    {
        Show(data.imgID, data.name, data.count);
    }

    /// <summary>
    /// 购买道具
    /// </summary>
    /// <param name="imgID"></param>
    /// <param name="name"></param>
    /// <param name="count"></param>
    public void Show(int imgID, string name, int count)
    {   
        closed += Closed;
        Img img = CsvTable<Img>.GetRow(imgID);
        content.Set(img, name, count);
        OnPopIn(-100000);
    }

    public void Show(int imgID, string name, string msg)
    {
        closed += Closed;
        UIChange.instance.SetGuideUIActive(false);
        Img img = CsvTable<Img>.GetRow(imgID);
        content.Set(img, name, msg);

        OnPopIn(-100000);
    }

    /// <summary>
    /// Resolves the store item to its content prop and that prop's image, then shows the item name
    /// and count. The ID is kept for a possible later purchase.
    /// </summary>
    public void Show(int itemId)
    {
        UIChange.instance.SetGuideUIActive(false);
        m_ItemID = itemId;
        closed += Closed;
        StoreItem store = CsvTable<StoreItem>.GetRow(itemId);
        Prop prop = CsvTable<Prop>.GetRow(store.ContentID);
        Img img = CsvTable<Img>.GetRow(prop.ImgID);
        content.Set(img, MulLan.GetText(store.Name), store.Count);
        OnPopIn(-100000);
    }

    public void ShowCoin(int coinCount)
    {
        closed += Closed;
        Img img = CsvTable<Img>.GetRow(1007);
        content.Set(img, MulLan.GetText(401), coinCount);
        OnPopIn(-100000);
    }

    [Obsolete]
    void ToCenter()
    {
        if (contentTrans == null)
        {
            contentTrans = content.img.transform;
            contentSrcPos = contentTrans.localPosition;
        }

        float x = -content.img.width / 2 + content.description.width / 2;

        contentTrans.localPosition = contentSrcPos - Vector3.right * x;
    }

    /// <summary>
    /// Turns the open popup into buy mode. The content shows no count, the button shows the price,
    /// and Closed is swapped for Buy on closed. A pay point pop is recorded for the item.
    /// </summary>
    private void RefleshUI(int tItemId)
    {
        StoreItem store = CsvTable<StoreItem>.GetRow(tItemId);
        Prop prop = CsvTable<Prop>.GetRow(store.ContentID);
        Img img = CsvTable<Img>.GetRow(prop.ImgID);
        content.Set(img, MulLan.GetText(store.Name), string.Empty);
        LBClose.text = string.Format("{0}元", store.Cost);

        lbTitle.text = string.Format("便捷服务");

        closed -= Closed;

        closed += Buy;

        GameAnalyzeLM.Instance.PayPointUIPOPCount(tItemId);
    }

    /// <summary>
    /// Resets to get mode before buying, so the next showing starts as a reward. Buy removes itself
    /// so that one confirm makes one purchase.
    /// </summary>
    private void Buy()
    {
        OnPopOut();
        m_PopUpType = PopUPType.PopupGet;
        UIChange.instance.SetGuideUIActive(true);

        closed -= Buy;
        UISellHub.Store.dealSuccess += store_dealSuccess;
        UISellHub.Store.Item_buy(m_ItemID, false);
    }

    public void CancleUI()
    {
        UIChange.instance.SetGuideUIActive(true);
        OnPopOut();
    }

    private void Closed()
    {
        // Does nothing in buy mode.
        if (m_PopUpType == PopUPType.PopupGet)
        {
            if (RewWardType == 2)
            {
                RewWardType = -1;
                bool popSuccess = false;
                // Every bag's interval advances on each such close, even after one has popped. The
                // continue skips only the pop check, so at most one bag pops.
                for (int i = 0; i < m_GiftBagPopObjects.Count; i++)
                {
                    GiftBagPopObject one = m_GiftBagPopObjects[i];
                    one.CurPopInterval += 1;
                    if (popSuccess)
                        continue;

                    if (one.IsCanActivePop())
                    {
                        // The window stays open and now shows the offer instead of closing.
                        m_PopUpType = PopUPType.PopupBuy;
                        m_ItemID = one.GiftBagID;
                        RefleshUI(m_ItemID);
                        popSuccess = true;
                    }
                }

                // When no bag can pop, the popup closes as an ordinary reward.
                if (!popSuccess)
                {
                    closed -= Closed;
                    UIChange.instance.SetGuideUIActive(true);
                    OnPopOut();
                }
            }
            else
            {
                m_PopUpType = PopUPType.PopupGet;
                OnPopOut();
                UIChange.instance.SetGuideUIActive(true);
                closed -= Closed;
            }
        }
    }

    void store_dealSuccess(bool success, int id, int way)
    {
        if (success)
        {
            GameAnalyzeLM.Instance.PayPointPaySuccessCount(id);
            Debug.Log("购买成功");
        }
        // Unsubscribes after any result, so each Buy gets one callback.
        UISellHub.Store.dealSuccess -= store_dealSuccess;
    }
}
