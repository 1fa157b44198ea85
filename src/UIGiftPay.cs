/*
 * Popup for a gift pack. Show records the pop, then opens a single-item detail for the enhance or
 * weapon screens, or the bag view otherwise. The confirm button buys cosumID through the store.
 * The store's dealSuccess is subscribed just before each purchase and removed once the store
 * reports back. A successful purchase refreshes the screen named by TriggerPopUIName. Disabling
 * the popup clears the saved push gift id.
 */
using UnityEngine;

public class UIGiftPay : UIPopup
{
    public UILabel giftName;
    public int TriggerPopCondition { private get; set; }
    public string TriggerPopUIName { private get; set; }
    bool m_IsOneKeyMaxLevel = false;

    public UIButton ConfirmBtn;
    public int cosumID = 8;

    public override void OnLoad()
    {
        // Reset to -1 on every load, before base.OnLoad runs.
        TriggerPopCondition = -1;
        base.OnLoad();
        EventDelegate.Add(ConfirmBtn.onClick, Buy);
    }

    public void Show(int cosumID)
    {
        GameAnalyzeLM.Instance.PayPointUIPOPCount(cosumID);
        // Callers set TriggerPopUIName before calling Show. Only these two names get the detail
        // popup.
        if (TriggerPopUIName == "UIEnhancePopup" || TriggerPopUIName == "UIWeapon")
        {
            UIManager.GetUI<UISinglePopupDetail>().TriggerPopUIName = TriggerPopUIName;
            UIManager.GetUI<UISinglePopupDetail>().Show(cosumID);
        }
        else 
            BagContentViewManager.showBagItems(cosumID, TriggerPopUIName, TriggerPopCondition);
    }

    public void Buy()
    {
        OnPopOut();
        // The trigger condition is handed to the bag popup before the purchase starts.
        UIManager.GetUI<UIBagPopup>().TriggerGiftPopCondition = TriggerPopCondition;

        UISellHub.Store.dealSuccess += store_dealSuccess;
        UIChange.instance.SetGuideUIActive(true);
        // Buys the field cosumID (8 unless changed), not the id that was passed to Show.
        UISellHub.Store.Item_buy(cosumID, false, 1);
    }

    void store_dealSuccess(bool success, int id, int way)
    {
        
        if (success)
        {
            Debug.Log("购买成功");
            if (TriggerPopUIName == "UIEnhancePopup")
            {
                UIEnhancePopup m_UIEnhancePopup = UIManager.GetUI<UIEnhancePopup>();
                m_UIEnhancePopup.GiftBagOneKeyMaxLevelSuccess();
            }
            else if (TriggerPopUIName == "UIWeapon")
            {
                UIWeapon m_UIWeapon = UIManager.GetUI<UIWeapon>();
                m_UIWeapon.m_WeaponDescrpition.OneKeyMaxLevelSuccess();
            }
            else if (TriggerPopUIName == "UITechGirl")
            {
                UITechGirl UITechGirl = UIManager.GetUI<UITechGirl>();
                UITechGirl.RefleshUI();
            }
            else if (TriggerPopUIName == "CarShop")
            {
                UIManager.GetUI<CarShop>().RefleshModifyStatus();
                UIManager.GetUI<CarShop>().RefleshIntro();
            }
        }
        else
        {
            Debug.Log("购买失败");
        }
        // Unsubscribing after either outcome stops later store deals from reaching this popup.
        UISellHub.Store.dealSuccess -= store_dealSuccess;
    }

    void OnDisable()
    {
        Save.GetPlayerData().pushGiftID = -1;
    }

    void Closed()
    {
        // Removes itself from closed, so it runs once for each time it is subscribed.
        closed -= Closed;
        UIChange.instance.SetGuideUIActive(true);
    }

    void ClickShowDetail()
    {
        OnPopOut();
        if (TriggerPopUIName == "UIEnhancePopup" || TriggerPopUIName == "UIWeapon")
        {
            UIManager.GetUI<UIBagPopup>().TriggerGiftPopCondition = TriggerPopCondition;
            UISellHub.Store.dealSuccess += store_dealSuccess;
            UIChange.instance.SetGuideUIActive(true);
            UISellHub.Store.Item_buy(cosumID, false, 1);
        }
        else
        {
            BagContentViewManager.showBagItems(cosumID, TriggerPopUIName, TriggerPopCondition);
        }
    }
}
