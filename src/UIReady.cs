/*
 * Pre-race screen where the player picks a car, a driver and a weapon. OnLoad hooks each tab
 * page's changed event to ChangeCar, ChangeGirl or ChangeWeapon, which write the choice to save
 * data and update the shown car, head image or weapon model. Each OnEnable re-packs the tabs,
 * marks them for reload, shows the saved car, locks the girl and weapon tabs by game type and
 * level, starts loading the weapon model where weapons apply, and selects the car tab. PlayGame
 * records the choices and starts the race or match through BeginGame.
 */
using UnityEngine;

public class UIReady : UIBase
{
    #region Member

    public UIButton btnPlay;

    public PeiJianPromote pjPromote;

    #region Switcher
    CarSwitch switcher;
    // 车头
    public SwitcherLayout layout;
    #endregion // end switcher

    #region Tab
    CarSave carSave; // TabCar
    public EquipTabWindow tabs;    
    public HeadEntry headEntry;
    LoadWeaponModelInUI m_WeaponLoader;
    /// <summary>
    /// Set true in OnLoad and false when OnEnable starts a weapon load. PlayGame does nothing while
    /// it is false.
    /// </summary>
    public bool m_bLoadWeaponFinished = false;

    #endregion // end eqTab

    #endregion
    #region Call

    public override void OnLoad()
    {
        base.OnLoad();

        switcher = CarSwitch.instance;

        #region Tab
        // Register Event
        tabs.car.changed += ChangeCar;
        tabs.girl.changed += ChangeGirl;
        tabs.weapon.changed += ChangeWeapon;
        m_bLoadWeaponFinished = true;
        // Construct
        tabs.Init(); 
        #endregion
    }
    void ChangeWeapon(int newWeapon)
    {
        Save.GetWeaponSaveData().CurrentId = newWeapon;

        if(m_WeaponLoader != null)
        {
            m_WeaponLoader.ChangeWeapon(newWeapon);
        }
    }
    void ChangeGirl(int newGirl)
    {
        Save.GetGirlData().selected = newGirl;

        // update Img
        headEntry.UpdateImg(newGirl);
    }

    void ChangeCar(int newCar)
    {
        switcher.Stop();
        // car switch
        carSave.selected = newCar;
        switcher.ShowCar(newCar);
    }

    private void OnToggleRecording()
    {
    }
    #region Life

    public override void OnShow()
    {
        base.OnShow();
        // Update Layout bind relative
        layout.Set(switcher);

        // Unsubscribed in OnDisable.
        switcher.loadFinished += HookWeapon;
        switcher.carShow.isBothType = false;
        switcher.carShow.type = CarShow.ModelState.Manual;
    }

    void HookWeapon(int newCar)
    {
        // When weapons are allowed, the weapon model is moved onto the root object of the car that
        // just finished loading.
        if (tabs.weapon.isEnable)
        {
            GameObject newCarRoot = (switcher.loadedCars[newCar] as UnityEngine.Component).gameObject;

            if (m_WeaponLoader != null)
            {
                m_WeaponLoader.ChangeCar(newCarRoot);
            }
        }
    }

    void OnEnable()
    {
        tabs.OnReflesh();

        // Head
        bool isHeadLock = EntryLockManager.instance.isUnlock(FuncType.Girls);
        headEntry.gameObject.SetActive(isHeadLock);

        // cache
        if (carSave == null)
        {
            // Save.GetCarData is fetched only on the first enable, and the same object is reused
            // afterwards.
            carSave = Save.GetCarData();
        } 

        // car will used be changed by shop & choice
        tabs.car.isReLoad = true;
        tabs.weapon.isReLoad = true;
        tabs.girl.isReLoad = true; 

        // switch car first, then load tab
        switcher.SetCars(CarGlobal.instance.ids);
        int carID = carSave.selected;
        switcher.ShowCar(carID);
        switcher.btnLayout.isVisible = false;

        #region Set Grid Lock 

        bool isJinJi = UIGame.gt == GameType.JinJi;
        tabs.girl.Enable(!isJinJi, "竞技模式无法使用车手");

        // (cond_w)
        bool isBattle = RaceLevel.Need.isBattle;
        // isWeapon true means weapons are not allowed, either because the mode is JinJi or because
        // the level is not a battle. For example, a normal battle level enables the weapon tab,
        // and a JinJi battle level disables it.
        bool isWeapon = isJinJi || !isBattle;

        tabs.weapon.isEnable = !isWeapon;
        tabs.weapon.Enable(!isWeapon, "非战斗关卡无法使用武器");
        if (!isWeapon)
        {
            // 重置回调标志
            m_bLoadWeaponFinished = false;
            // The car object stored under carID in loadedCars is used as the mount for the saved
            // weapon.
            GameObject defaultCar = (switcher.loadedCars[carID] as UnityEngine.Component).gameObject;
            m_WeaponLoader = new LoadWeaponModelInUI();
            m_WeaponLoader.LoadWeapon(defaultCar, Save.GetWeaponSaveData().CurrentId);
            switcher.btnLayout.isVisible = false;
        } 
        #endregion
        #region Reset
        // Stop because first toggled false, but init true
        tabs.car.tab.GetComponent<UIToggle>().optionCanBeNone = true;
        tabs.girl.tab.GetComponent<UIToggle>().optionCanBeNone = true;
        tabs.weapon.tab.GetComponent<UIToggle>().optionCanBeNone = true;

        tabs.car.tab.GetComponent<UIToggle>().value = true;
        tabs.girl.tab.GetComponent<UIToggle>().value = false;
        tabs.weapon.tab.GetComponent<UIToggle>().value = false;

        tabs.car.tab.GetComponent<UIToggle>().optionCanBeNone = false;
        tabs.girl.tab.GetComponent<UIToggle>().optionCanBeNone = false;
        tabs.weapon.tab.GetComponent<UIToggle>().optionCanBeNone = false;
        #endregion

        // Only the car page stays active, matching the car tab being selected above.
        tabs.girl.gameObject.SetActive(false);
        tabs.weapon.gameObject.SetActive(false);

        Tutorial.instance.Enter(this);
    }
     
    void OnDisable()
    {
        switcher.Stop();
        switcher.carShow.isBothType = true;
        switcher.loadFinished -= HookWeapon;

        if (m_WeaponLoader != null)
        {
            m_WeaponLoader.Clear();
        }

        Tutorial.instance.Leave(this);
    }

    #endregion // end life

    #region Event

    /// <summary>
    /// Event Listenr
    /// Start(race) Game(match)!
    /// </summary>
    public void PlayGame()
    {
        // Play is ignored while a weapon load started in OnEnable is still pending.
        if(!m_bLoadWeaponFinished)
        {
            return;
        }

        UIChange.instance.HidePeek();
        BeginGame();
        PeiJianPromote.isShowDrop = false;

        #region guideTask
        PlayerInfo.carSelectedOld = carSave.selected;
        PlayerInfo.carSelected = carSave.selected;
        GameAnalyzeLM.Instance.SetUserUseCarCount(carSave.selected);
        if (tabs.weapon.isEnable)
        {
            GameAnalyzeLM.Instance.SetUseWeaponCount(Save.GetWeaponSaveData().CurrentId);
        }

        // GetInt returns 0 for a missing key, so an absent flag behaves like 0. In that case,
        // driver 1002 returns before the driver usage is recorded.
        int hasRemove = PlayerPrefs.GetInt("isHaveRemoveTheTryUsingPlayer");
        if(hasRemove == 0)
        {
            if(Save.GetGirlData().selected == 1002)
            {
                return;
            }
        }

        GameAnalyzeLM.Instance.SetUseDriverCount(Save.GetGirlData().selected);
        #endregion
    }

    // Method
    public static void BeginGame()
    {
        // Static, so other screens can start the current game type without this UI: JinJi goes to
        // the match screen, and any other type enters the required level.
        PlayerInfo.Use(UIGame.gt);

        if (UIGame.gt == GameType.JinJi)
        {
            UIChange.instance.ChangeTo("JinJiMatch");
        }
        else
        {
            int levelID = RaceLevel.Need.id;
            UIGlobal.EnterGK(levelID);
        }
    }
    #endregion

    public void ShowCarShop()
    {
        // Ignored while the tutorial mask is visible.
        if (Tutorial.instance.maskEffect.gameObject.activeInHierarchy)
            return;
        UIChange.instance.ChangeTo("CarShop");
    }

    #endregion
}
