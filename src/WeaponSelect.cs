/*
 * Drives the weapon selection panel. Awake maps button positions to saved weapon ids, sets icon
 * placements and prepares a gift pop-up from the GiftPopData table and the pop-up rules. OnEnable
 * restores the selected index from the save, redraws every button and posts a "Rechange"
 * notification with the current weapon id. Clicking a button highlights it, makes the weapon
 * current only if it is unlocked and posts "Rechange". It then may offer the gift pop-up or a
 * diamond-priced upgrade to max level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Scripts.GiftBagPopObject;

public class WeaponSelect : UIWeaponEvent
{
    public GameObject[] WeaponBtns;
    GameObject m_SelectedIcon;
    Vector3 m_SelectedPos;
    int m_CurWeaponId;
    int m_CurWeaponLev;
    int m_Index;

    private Dictionary<int, int> m_WeaponIdDict;
    private Dictionary<int, Vector3[]> m_SpriteLocation;

    private static WeaponSelect m_Instance;

    private Assets.Scripts.GiftBagPopObject.GiftBagPopObject m_GiftBagPopObject;
    private bool isFirst = true;

    /// <summary>
    /// Returns the cached instance if there is one; otherwise it uses one found in the scene, or
    /// else creates a new GameObject with the component and also calls Init on it.
    /// </summary>
    public static WeaponSelect instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = UnityEngine.Object.FindObjectOfType(typeof(WeaponSelect)) as WeaponSelect;
                if (m_Instance == null)
                {
                    m_Instance = new GameObject("Singleton of " + (typeof(WeaponSelect)).ToString(),
                        typeof(WeaponSelect)).GetComponent<WeaponSelect>();

                    m_Instance.Init();
                }
            }
            return m_Instance;
        }
    }
    public Assets.Scripts.GiftBagPopObject.GiftBagPopObject GiftBagPopObject
    {
        get { return m_GiftBagPopObject; }
        set { m_GiftBagPopObject = value; }
    }

    void Awake()
    {
        // SetWeaponObjDict reads the saved weapon dictionary, so save data must be loaded before
        // this object wakes.
        Init();
        SetWeaponObjDict();
        SetSpriteLocation();

        m_SelectedPos = new Vector3(132f, -30f, 0);

        #region 重设永久充值弹窗参数
        // Only the first GiftPopData row whose GfitPopUIName is "UIWeapon" builds the pop-up
        // object. Rule type 16 with popRule 0 or 1 turns it off or on, and type 20 sets its
        // maximum interval.
        var table = CsvTable<GiftPopData>.GetTable();
        foreach (var kv in table)
        {
            if (kv.Value.GfitPopUIName == "UIWeapon" && m_GiftBagPopObject == null)
            {
                m_GiftBagPopObject = new Assets.Scripts.GiftBagPopObject.GiftBagPopObject(kv.Value);
                if (GiftBagPopManager.Instance.m_GiftPopRulesMap == null)
                {
                    break;
                }
                foreach (KeyValuePair<string, GiftBagPopManager.GiftPopRules> item in GiftBagPopManager.Instance.m_GiftPopRulesMap)
                {
                    if (item.Value.type == 16)
                    {
                        if (item.Value.popRule == 0)
                        {
                            m_GiftBagPopObject.m_IsEnable = false;
                        }
                        else if (item.Value.popRule == 1)
                        {
                            m_GiftBagPopObject.m_IsEnable = true;
                        }
                    }
                    else if (item.Value.type == 20)
                    {
                        m_GiftBagPopObject.setPopMaxInterval(item.Value.popRule);
                    }
                }
            }
        }
        #endregion
    }

    void Start()
    {

    }

    void OnEnable()
    {
        // The index has to be restored before SetWeaponBtns, which places the selected marker on
        // button m_Index.
        SetCurIndex();
        SetWeaponBtns();
        center.PostNotification("Rechange", null, new EventArgsData(new object[]{ Save.GetWeaponSaveData().CurrentId }));
        m_CurWeaponId = Save.GetWeaponSaveData().CurrentId;
        m_CurWeaponLev = Save.GetWeaponSaveData().GetWeaponLev(m_CurWeaponId);
    }

    void OnDisable()
    {
    }

    void SetWeaponBtns()
    {
        int weaponId = 0;
        AmmunitionData ammunitionData = null;
        UISprite uISprite = null;
        Transform lockTrans = null;
        string spriteName = string.Empty;
        for (int i = 0; i < WeaponBtns.Length; i++)
        {
            // Removing before adding keeps one SelectWeapon subscription per button however often
            // the panel is enabled.
            UIEventListener.Get(WeaponBtns[i]).onClick -= SelectWeapon;
            UIEventListener.Get(WeaponBtns[i]).onClick += SelectWeapon;
            // Button i shows weapon m_WeaponIdDict[i], so there must be no more buttons than saved
            // weapons. The icon, its placement and the lock come from that weapon's level-1
            // ammunition row and its saved unlock flag.
            weaponId = m_WeaponIdDict[i];
            ammunitionData = WeaponManager.Instance.GetAmmunitionSpec(weaponId, 1);
            uISprite = WeaponBtns[i].transform.FindChild("Icon").GetComponent<UISprite>();
            lockTrans = WeaponBtns[i].transform.FindChild("Lock");
            spriteName = CsvTable<Img>.GetRow(ammunitionData.Image).Name;
            uISprite.spriteName = spriteName;
            uISprite.transform.localPosition = m_SpriteLocation[ammunitionData.Location][0];
            uISprite.transform.localRotation = Quaternion.Euler(m_SpriteLocation[ammunitionData.Location][1]);

            bool isUnlocked = Save.GetWeaponSaveData().WeaponUserDataDict[weaponId.ToString()].Unlock;
            if (isUnlocked)
            {
                lockTrans.gameObject.SetActive(false);
            }
            else
            {
                lockTrans.gameObject.SetActive(true);
            }

            // Every button is reset to "Lan" and only the selected one switches to "Cheng", so one
            // button is highlighted.
            WeaponBtns[i].GetComponent<UISprite>().spriteName = "Lan";

            if (i == m_Index)
            {
                if (m_SelectedIcon == null)
                {
                    m_SelectedIcon = GameObject.Instantiate(Resources.Load("UI/Weapon/Selected")) as GameObject;
                }
                m_SelectedIcon.transform.parent = WeaponBtns[i].transform;
                m_SelectedIcon.transform.localPosition = m_SelectedPos;
                m_SelectedIcon.transform.localScale = Vector3.one;
                WeaponBtns[i].GetComponent<UISprite>().spriteName = "Cheng";
            }
            // WeaponBtn keeps the button's position so SelectWeapon can turn the clicked object
            // back into an index.
            WeaponBtn weaponBtn = WeaponBtns[i].GetComponent<WeaponBtn>();
            if (weaponBtn == null)
                weaponBtn = WeaponBtns[i].AddComponent<WeaponBtn>();
            weaponBtn.Index = i;
        }
    }

    void SelectWeapon(GameObject button)
    {
        int newIndex = button.GetComponent<WeaponBtn>().Index;
        // The previously selected button is reset before the same-button check, so a click on the
        // current button ends here with it set to "Lan".
        WeaponBtns[m_Index].GetComponent<UISprite>().spriteName = "Lan";
        if (newIndex == m_Index)
        {
            return;
        }
        // m_Index follows the click even for a locked weapon, but CurrentId and the marker move
        // only when it is unlocked.
        m_Index = newIndex;
        int weaponId = m_WeaponIdDict[newIndex];
        bool isUnlocked = Save.GetWeaponSaveData().WeaponUserDataDict[weaponId.ToString()].Unlock;
        #region
        if (isUnlocked)
        {
            Save.GetWeaponSaveData().CurrentId = weaponId;
            if (m_SelectedIcon)
            {
                m_SelectedIcon.transform.parent = button.transform;
                m_SelectedIcon.transform.localPosition = m_SelectedPos;
            }
        }
        button.GetComponent<UISprite>().spriteName = "Cheng";
        // Posted for locked weapons too, so the views show whatever was clicked.
        center.PostNotification("Rechange", null, new EventArgsData(new object[]{ weaponId }));
        int weaponMaxLev = WeaponManager.Instance.GetWeaponMaxLev(weaponId);
        int weaponLev = Save.GetWeaponSaveData().WeaponUserDataDict[weaponId.ToString()].Lev;
        CarLevel weaponCarLevel = Save.GetWeaponSaveData().WeaponUserDataDict[weaponId.ToString()].carLevel;
        m_CurWeaponId = weaponId;
        m_CurWeaponLev = weaponLev;
        // Unlocked weapons below max level with a car level under A go to the gift pop-up.
        // Unlocked ones at A or above get the max-level dialog, which at max level prices the
        // upgrade at 0.
        if (weaponLev < weaponMaxLev && isUnlocked!=false && weaponCarLevel < CarLevel.A)
        {
            UIGiftPayShow(weaponId);
        }
        else if (isUnlocked && weaponCarLevel >= CarLevel.A) //高级炮可以一键强化
        {
            ShowOnKeyEnhanceMaxDialog(weaponLev, weaponMaxLev, weaponId);
        }
        #endregion
    }

    /// <summary>
    /// 获取当前武器的图标样式，用于初始化武器按钮的Icon
    /// </summary>
    public int GetCurWeaponImg()
    {
        AmmunitionData data = WeaponManager.Instance.GetAmmunitionSpec(m_CurWeaponId, 1);
        if (data != null)
            return data.Image;
        return -1;
    }

    /// <summary>
    /// 显示一键强化至满级弹出框
    /// </summary>
    public void ShowOnKeyEnhanceMaxDialog(int curlev, int maxlev, int weaponId)
    {
        var weaponLev = curlev;
        var allCoinPrice = 0;
        var allDiamondPrice = 0;
        // Adds the cost of the spec at each level from curlev up to maxlev minus one, by currency;
        // for curlev 3 and maxlev 5 that is levels 3 and 4.
        while (weaponLev < maxlev)
        {
            var weaponSpec = WeaponManager.Instance.GetWeaponSpecDict()[weaponId][weaponLev];
            if (weaponSpec.GetCostType() == MoneyType.Coin)
            {
                allCoinPrice += weaponSpec.GetCost();
            }else if(weaponSpec.GetCostType() == MoneyType.Diamond)
            {
                allDiamondPrice += weaponSpec.GetCost();
            }
            weaponLev++;
        }

        // Coins are converted at Config.CoinToDiamond coins per diamond, rounded down: 2500 coins
        // at a rate of 1000 add 2 diamonds.
        allDiamondPrice += Mathf.FloorToInt((float)allCoinPrice / Config.CoinToDiamond);

        // The fee is kept on the instance so the confirm callback charges the amount shown in the
        // message.
        if(this.maxFee == null)
        {
            this.maxFee = new Fee();
        }
        this.maxFee.type = 2;
        this.maxFee.count = allDiamondPrice;

        var showMsg = string.Format("是否花费{0}颗钻石将武器升级至满级?", allDiamondPrice);
        UIManager.GetUI<UIDialog>(true).Show("立即升满", "取消", showMsg, UpgradeMaxSuccess, null);
    }

    private Fee maxFee;

    /// <summary>
    /// 一键满级成功
    /// </summary>
    private void UpgradeMaxSuccess()
    {
        var sucess = false;
        // Cost reports through sucess whether the payment went through; only then are spending
        // records written and the description panel told the upgrade succeeded.
        Save.GetPackData().Cost((MoneyType)this.maxFee.type, this.maxFee.count, out sucess, true);
        if (sucess)
        {
            Main.LostCurrentAndCoin("武器强化", (MoneyType)this.maxFee.type, this.maxFee.count);
            Main.SetConsumeTimes("武器强化");
            var uiWeapon = UIManager.GetUI<UIWeapon>(true);
            uiWeapon.m_WeaponDescrpition.OneKeyMaxLevelSuccess();
        }
    }

    /// <summary>
    ///  永久性充值按钮被触发，永久充值界面展示
    /// </summary>
    public void UIGiftPayShow(int _weaponId)
    {
        if (m_GiftBagPopObject != null)
        {
            if (m_GiftBagPopObject.WeaponIdList == null)
            { return; }
            // The interval grows on every call that gets this far, even for weapons the pop-up
            // does not cover. The pop-up shows only for listed weapons or when AllWeaponFit is
            // set, and only if IsFitShowGiftUI agrees.
            m_GiftBagPopObject.CurPopInterval = m_GiftBagPopObject.CurPopInterval + 1;
            if (m_GiftBagPopObject.WeaponIdList.Contains(_weaponId) || m_GiftBagPopObject.AllWeaponFit)
            {
                if (m_GiftBagPopObject.IsFitShowGiftUI())
                {
                    m_GiftBagPopObject.UIGiftPayShow();
                }
            }
        }
    }

    void SetWeaponObjDict()
    {
        // Numbers the saved weapon ids 0, 1, 2 and so on in the order the dictionary enumerates
        // them, which decides which button shows which weapon; keys must parse as int.
        m_WeaponIdDict = new Dictionary<int, int>();
        Dictionary<string, WeaponUserData> weaponUserDataDict = Save.GetWeaponSaveData().WeaponUserDataDict;
        int index = 0;
        foreach (var item in weaponUserDataDict)
        {
            m_WeaponIdDict.Add(index++, int.Parse(item.Key));
        }

    }

    int GetIndex(int weaponId)
    {
        // Linear search by value; an id not in the map gives 0, the first button.
        int index = 0;
        foreach (var item in m_WeaponIdDict)
        {
            if (item.Value == weaponId)
            {
                index = item.Key;
                break;
            }
        }
        return index;
    }

    void SetCurIndex()
    {
        m_Index = GetIndex(Save.GetWeaponSaveData().CurrentId);
    }



    void SetSpriteLocation()
    {
        // Per ammunition Location: element 0 is the icon's local position and element 1 its Euler
        // rotation.
        m_SpriteLocation = new Dictionary<int, Vector3[]>();
        Vector3 location = new Vector3(70, 3, 0);
        Vector3 rotation = new Vector3(0, 0, -15);
        m_SpriteLocation.Add(0, new Vector3[] { location, rotation });

        location = new Vector3(74, -1, 0);
        rotation = new Vector3(0, 0, 0);
        m_SpriteLocation.Add(1, new Vector3[] { location, rotation });

        location = new Vector3(77.7f, -6.92f, 0);
        rotation = new Vector3(0, 0, -25);
        m_SpriteLocation.Add(2, new Vector3[] { location, rotation });

        location = new Vector3(72.3f, -1, 0);
        rotation = new Vector3(0, 0, -6.6f);
        m_SpriteLocation.Add(3, new Vector3[] { location, rotation });
    }


}
