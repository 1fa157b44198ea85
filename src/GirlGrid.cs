/*
 * Drives one girl's cell in the tech-girl screen: Load fills art, name and tech icon from the CSV
 * tables, and Reflesh sets button, price, level and cooldown from the owned-girl save, the unlock
 * state and a tutorial condition. Clicks select an owned girl, open a recruit confirmation or show
 * unlock info; recruiting and upgrading raise the bill event, and UITechGirl calls RecruitSuccess
 * or UpgradeSuccess after payment, which update the save and refresh the cell.
 */
using System;
using UnityEngine;

public class GirlGrid : MonoSingleton<GirlGrid> {
    Vector3 girlPoint = new Vector3(0, 210, 0);

    public int id {get;private set;}
    public Cost price;
    public GirlIntro intro;
    public GirlCDUpgrade upgrade;
    public VariedBtn btnRecruitOrUpgrade;
    public GameObject max;
    public GameObject noMax;
    GirlSave save;
    public GirlAnim girl;
    public UISprite highBack;
    public UISprite highTips;
    public UILabel btnTypeLabel;
    public GameObject lockGo;

    /// <summary>
    /// Button states passed to VariedBtn.Show: recruit, upgrade, or a lock-style state also used
    /// for the free trial.
    /// </summary>
    const int Recruit = 1;
    const int Upgrade = 2;
    const int lockBtn = 3;
    const int TryUsing = 4;

    int maxLv;
    bool isRecruit;
    bool isLock;

    /// <summary>
    /// Raised with 0 for recruit and 1 for upgrade, matching UITechGirl.Bill_Recruit and
    /// Bill_Upgrade.
    /// </summary>
    public event Action<GirlGrid, int> bill;
    public event Action<GirlGrid> selected;

    void Start() {
        UIEventListener.Get(this.gameObject).onPress += OnHighLight;
        UIEventListener.Get(this.gameObject).onClick += OnClicked;
    }

    public void Load(int id) {
        this.id = id;
        save = Save.GetGirlData();
        var tables = CsvTable<Img>.GetTable();
        var t = this.transform;
        maxLv = UITechGirl.loader.GetMaxLevel(id);
        TechGirl girl = CsvTable<TechGirl>.GetRow(id);
        this.intro.imgName.spriteName = tables[girl.NameImgID].Name;
        upgrade.Init();
        Img bust = tables[girl.BustID];
        this.girl.Load(bust);
        this.girl.transform.localPosition = girlPoint;
        t.FindChildWidget<UILabel>("Bar1/TechName").text = girl.TechName;
        UISprite icon = t.FindChildWidget<UISprite>("Bar1/TechIcon");
        icon.spriteName = tables[girl.TechIconID].Name;
        Reflesh();
    }

    public bool isTryUsingTurial() {
        if (UIMap.GetLastestLevelByCal() == 4013 && !StoryManager.GetStoryObject(6034).StoryHaveFinished()) {
            if (this.id == 1002) {
                return true;
            }
        }
        return false;
    }

    public void Reflesh() {
        OwnGirl own = Save.GetGirlData().FindOwn(id);
        // b means the girl is owned and at max level; an unowned girl is never max. Only a non-max
        // cell gets the recruit or upgrade button state.
        this.isRecruit = own == null;
        bool b = !isRecruit;
        if (!this.isRecruit) {
            b = own.lv >= maxLv;
        }
        if (!b) {
            this.btnRecruitOrUpgrade.Show(isRecruit ? Recruit : Upgrade);
        }
        string key = isRecruit ? "JieSuanAnNiu3" : "JieSuanAnNiu4";
        this.btnRecruitOrUpgrade.btn.normalSprite = key;
        this.btnRecruitOrUpgrade.btn.isEnabled = !b;
        max.SetActive(b);
        noMax.SetActive(!b);
        TechGirl girl;
        GirlProperty p;
        if (isRecruit) {
            girl = CsvTable<TechGirl>.GetRow(id);
            price.Show((MoneyType)girl.CostType, girl.RecruitCost, "{0:00,00}");
            RefleshProperties(1, b, false);     //新建车手，首等级。
            btnTypeLabel.text = "购买";
        }
        else {
            p = UITechGirl.loader.GetEnhance(own.id, own.lv);
            price.Show((MoneyType)p.costType, p.cost, true);
            RefleshProperties(own.lv, b, true);
            btnTypeLabel.text = "升级";
        }
        // Lock and tutorial checks come last so they override the button state set above; the type
        // label hides while locked, and the price shows only when unlocked and not max.
        isLock = !UnlockManager.girl.IsUnlock(this.id);
        if (isLock) {
            Debug.Log("女郎被锁");
            this.btnRecruitOrUpgrade.Show(lockBtn, "未解锁");
        }
        this.btnTypeLabel.cachedGameObject.SetActive(!isLock);
        bool dftSt = !isLock && !b;
        // In the trial tutorial the price is hidden; ShowLockInfo then gives girl 1002 for free
        // and selects this cell instead of showing unlock text.
        if (isTryUsingTurial()) {
            this.btnRecruitOrUpgrade.Show(lockBtn, "免费试用");
            btnTypeLabel.text = string.Empty;
            this.price.gameObject.SetActive(false);
        }
        else {
            this.price.gameObject.SetActive(dftSt);
        }
        this.lockGo.SetActive(isLock);
    }

    void RefleshProperties(int lv, bool isMax, bool isRecruited) {
        intro.lbLv.text = string.Format("Lv.{0}", lv);
        GirlProperty prop = UITechGirl.loader.GetEnhance(this.id, lv);

        // -1 makes GirlCDUpgrade.Show hide the next value; a next cooldown is read only for an
        // owned girl below max level.
        float nCD = -1;
        if (isRecruited && !isMax) {
            GirlProperty nProp = UITechGirl.loader.GetEnhance(this.id, lv + 1);
            nCD = nProp.cd;
        }
        upgrade.Show(prop.cd, nCD);
    }

    public void OnRecruit() {
        UIManager.GetUI<UIDialog>().Show("确定", "取消", "您确定购买此车手吗？", OnRecruitYes, OnRecruitNo);
    }

    public void OnUnlockBtn() {
        ShowLockInfo();
    }

    void OnRecruitYes() {
        bill(this, 0);
    }

    void OnRecruitNo() {

    }

    public void OnUpgrade() {
        bill(this, 1);
    }

    public void RecruitSuccess() {
        save.Own(this.id);
        Reflesh();
        GameAnalyzeLM.Instance.SetHasDriverCount(this.id);
        GameAnalyzeLM.Instance.SetUpgradeDriverCount(this.id, 0);
        if (selected != null) {
            selected(this);
        }
    }

    /// <summary>
    /// Reloads the save because Load may not have run on the singleton instance this is called on.
    /// </summary>
    public void DirectRecruitSuccess(int id) {
        save = Save.GetGirlData();
        save.Own(id);
        if (id == 1001) {
            GameAnalyzeLM.Instance.SetHasDriverCount(id);
            GameAnalyzeLM.Instance.SetUpgradeDriverCount(id, 0);
        }
    }

    /// <summary>
    /// Removing a girl also resets the selection to girl 1001.
    /// </summary>
    public void RemoveSuccess(int id) {
        save = Save.GetGirlData();
        save.RemoveOwn(id);
        save.selected = 1001;
    }

    /// <summary>
    /// Records the next level, then reports the old one: a girl at level 3 is saved at level 4 and
    /// analytics gets 3.
    /// </summary>
    public void UpgradeSuccess() {
        OwnGirl own = save.FindOwn(id);
        save.Record(id, own.lv + 1);
        GameAnalyzeLM.Instance.SetUpgradeDriverCount(id, own.lv);
        Reflesh();
    }

    public void Select(bool isHint = false) {
        save.selected = id;
        highBack.spriteName = "GridBack_On";
        highTips.gameObject.SetActive(true);
        if (isHint) PopNotity.instance.Pop(2);
    }

    public void UnSelect() {
        highBack.spriteName = "GridBack";
        highTips.gameObject.SetActive(false);
    }

    /// <summary>
    /// Locked cells show unlock info; owned ones raise selected; unowned ones open the recruit
    /// dialog only once story 3009 is finished.
    /// </summary>
    void OnClicked(GameObject obj) {
        if (isLock) {
            ShowLockInfo();
            return;
        }
        if (!isRecruit) {
            if (selected != null) {
                selected(this);
            }
        }
        else {
            var sotryObject = StoryManager.GetStoryObject(3009);
            if (sotryObject.StoryHaveFinished()) {
                OnRecruit();
            }
            
        }
    }

    void ShowLockInfo() {
        if (isTryUsingTurial()) {
            UITechGirl.instance.FreeGiveSijiToPlayer(1002);
            if (selected != null) {
                selected(this);
            }
            return;
        }
        string info = UnlockManager.girl.GetUnlockInfo(id);
        // A null unlock text shows no dialog.
        if (info !=null) {
            UIManager.GetUI<UIDialog>().Show("确定", string.Empty, info);
        }
    }

    void OnHighLight(GameObject obj, bool isPress) {
        if (isPress) {
            highLight.SetActive(true);
        }
        else {
            highLight.SetActive(false);
        }
    }

    public GameObject highLight;
}
