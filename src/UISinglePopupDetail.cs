/*
 * Popup that offers a single store item for money. Show fills in the title, price, description and
 * picture from the StoreItem row, and the inherited closed event starts the purchase. The result
 * comes back through the store's dealSuccess event, which stays subscribed for that one purchase
 * only and notifies the screen named in TriggerPopUIName.
 */
using UnityEngine;

public class UISinglePopupDetail : UIPopup
{
    public BagContent content;
    public UILabel lbTitle;
    public UILabel lbConfirm;
    public UILabel lbDetailDesc;
    private int m_ItemId;
    public UIButton CancleBtn;
    public UIButton CanleBtn1;
    public string TriggerPopUIName { private get; set; }
    public override void OnLoad()
    {
        base.OnLoad();

        EventDelegate.Add(CancleBtn.onClick, CancleUI);
        EventDelegate.Add(CanleBtn1.onClick, CancleUI);
        // Buy runs on the inherited closed event, while both cancel buttons go through CancleUI
        // instead.
        closed += Buy;
    }
    public void CancleUI()
    {
        // Restores the guide UI that Show hid.
        UIChange.instance.SetGuideUIActive(true);
        OnPopOut();
    }
    /// <summary>
    /// 显示购买 礼包 或 勾玉礼包
    /// </summary>
    public void Show(int itemId)
    {
        GameAnalyzeLM.Instance.PayPointUIPOPCount(itemId);
        base.OnLoad();
        UIChange.instance.SetGuideUIActive(false);
        m_ItemId = itemId;
        StoreItem storeItem = CsvTable<StoreItem>.GetRow(itemId);
        // For CosumType 17, the picture and text depend on TriggerPopUIName; any other name keeps
        // storeItem.ImgID and leaves the previous description text in place.
        if (storeItem.CosumType == 17)
        {
            int imgid = storeItem.ImgID;
            if (TriggerPopUIName == "UIEnhancePopup")
            {
                imgid = UIManager.GetUI<UIEnhancePopup>(true).GetCurCarImgID();
                lbDetailDesc.text = string.Format("花费{0}元，即可轻松让车辆满级哦", storeItem.Cost); 
            }
            else if (TriggerPopUIName == "CarShop")
            {
                imgid = UIManager.GetUI<CarShop>(true).GetCurCarImgID();
                lbDetailDesc.text = string.Format("花费{0}元，即可轻松让车辆满级哦", storeItem.Cost); 
            }
            else if (TriggerPopUIName == "UIWeapon")
            {
                imgid = WeaponSelect.instance.GetCurWeaponImg();
                lbDetailDesc.text = string.Format("花费{0}元，即可轻松让武器满级哦", storeItem.Cost,MulLan.GetText(storeItem.Name)); 
            }
            Img img = CsvTable<Img>.GetRow(imgid);
            content.Set(img, MulLan.GetText(storeItem.Name), string.Empty);
        }
        else
        {
            lbDetailDesc.text = string.Format("花费{0}元，即可轻松获取{1}哦", storeItem.Cost, MulLan.GetText(storeItem.Name));
            // Other items take their picture from the Prop row that the store item contains.
            Prop prop = CsvTable<Prop>.GetRow(storeItem.ContentID);
            Img img = CsvTable<Img>.GetRow(prop.ImgID);
            content.Set(img, MulLan.GetText(storeItem.Name), string.Empty);
        }
        lbTitle.text = storeItem.Description;
        lbConfirm.text = string.Format("{0}元购买", storeItem.Cost);
        OnPopIn(-100000);
    }

    private void Buy()
    {
        // Subscribed before Item_buy, so a result reported during that call is still caught.
        UISellHub.Store.dealSuccess += store_dealSuccess;
        UISellHub.Store.Item_buy(m_ItemId, false, 1);
        OnPopOut();
    }

    private void store_dealSuccess(bool success, int id, int way)
    {
        if (success)
        {
            GameAnalyzeLM.Instance.PayPointPaySuccessCount(id);
            Debug.Log("购买成功");
            if (TriggerPopUIName == "UIEnhancePopup")
            {
                UIEnhancePopup uiEnhancePopup = UIManager.GetUI<UIEnhancePopup>(true);
                uiEnhancePopup.GiftBagOneKeyMaxLevelSuccess();

            }
            else if (TriggerPopUIName == "CarShop")
            {
                UIManager.GetUI<CarShop>(true).OneKeyMaxSucces();
            }
            else if (TriggerPopUIName == "UIWeapon")
            {
                UIWeapon uiWeapon = UIManager.GetUI<UIWeapon>(true);
                uiWeapon.m_WeaponDescrpition.OneKeyMaxLevelSuccess();
            }
            // Clearing the name stops a later success without a new name from notifying this
            // screen again.
            TriggerPopUIName = string.Empty;
        }
        else
        {
            Debug.Log("购买失败");
        }

        // Unsubscribing on both outcomes keeps this popup from handling later purchases.
        UISellHub.Store.dealSuccess -= store_dealSuccess;
        UIChange.instance.SetGuideUIActive(true);
    }
}
