/*
 * Turns per-car upgrade and price tables into level-based stats, and runs the garage screen that
 * shows, selects, enhances, modifies and evolves cars. CarEnhanceSearch caches one CarEnhance per
 * car id. Each CarEnhance turns the string columns of a Car row into UpgradeFieldBase curves, and
 * GetLv samples all of them plus a PriceField into one CarEnhanceProperty. CarShop holds the shown
 * car and its OwnCar record, and only SwitchTo sets both; its refresh methods and action handlers
 * dereference them, so a switch must happen first. CarIntro, PlayCarStatus, QuickCarCompose,
 * FragBar and PropertyGrid render that data. SaveCheck keeps a changed flag that CarShop.OnHide
 * uses to write the save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;
using System.Globalization;

/// <summary>
/// Per-level enhance cost built from strings. A single entry split by UpgradeFieldBase.Seq into
/// three parts becomes a linear formula. Any other entry count is read as one Cost per level, in
/// order.
/// </summary>
public class PriceField
{
    /// <summary>
    /// Set only for a single three-part entry; when set, Get uses it and ignores the list.
    /// </summary>
    LinearPrice linear;
    /// <summary>
    /// One Cost per level, with index 0 for level 1; stays null in the linear form.
    /// </summary>
    BetterList<Cost> price;

    public PriceField(string[] datas)
    {
        // A single entry is accepted only in the three-part linear form; a single entry with
        // another part count logs an error and leaves both linear and price null.
        if (datas.Length == 1)
        {
            string data = datas[0];
            string[] data_split = data.Split(UpgradeFieldBase.Seq);

            if (data_split.Length == 3)
            {
                linear = new LinearPrice(data_split);
            }
            else
            {
                UnityEngine.Debug.LogError(datas[0] + "填写格式有误");
            }
        }
        else
        {
            // Each entry becomes one Cost, so the entry order is the level order.
            price = new BetterList<Cost>();
            foreach (var item in datas)
            {
                Cost cost = new Cost(item);
                price.Add(cost);
            }
        }
    }

    /// <summary>
    /// For the list form, lv is clamped into 1..size, so levels past the last entry reuse the last
    /// cost: with three entries, lv 5 gives price[2] and lv 0 gives price[0].
    /// </summary>
    public Cost Get(int lv)
    {
        if (linear != null) { return linear.Get(lv); }

        lv = UnityEngine.Mathf.Clamp(lv, 1, price.size);
        return price[lv - 1];
    }

    /// <summary>
    /// 价格
    /// </summary>
    public class Cost
    {
        /// <summary>
        /// 货币类型
        /// </summary>
        public int pt;
        /// <summary>
        /// 价格
        /// </summary>
        public int price;

        public Cost() { }
        /// <summary>
        /// Reads the currency type, then the amount, from the first two parts. TryParse leaves a
        /// field at 0 when its part is not an integer, and meta must contain at least two parts.
        /// </summary>
        public Cost(string meta)
        {
            string[] ss = meta.Split(UpgradeFieldBase.Seq);
            int.TryParse(ss[0], out pt);
            int.TryParse(ss[1], out price);
        }
    }

    /// <summary>
    /// Price that grows by a fixed step per level; its parts are the currency type, the level-1
    /// price and the increment.
    /// </summary>
    public class LinearPrice
    {
        public int start;
        public int increment;
        public int pt;
        /// <summary>
        /// The same Cost object is returned by every Get call, so each call overwrites the values
        /// returned before; GetLv copies the fields right away.
        /// </summary>
        Cost real = new Cost();

        public LinearPrice(string[] metas)
        {
            int.TryParse(metas[0], out pt);
            int.TryParse(metas[1], out start);
            int.TryParse(metas[2], out increment);
        }

        public Cost Get(int lv)
        {
            real.pt = pt;
            // Example: start 100, increment 50, lv 4 gives 100 + 3*50 = 250, and lv 1 gives start.
            // No clamp is applied to lv here.
            real.price = start + (lv - 1) * increment;
            return real;
        }
    }
}



/// <summary>
/// All upgrade curves of one car, read once from its Car row; GetLv samples them at a given level.
/// </summary>
public class CarEnhance
{
    UpgradeFieldBase ms;
    UpgradeFieldBase atk;
    UpgradeFieldBase def;
    UpgradeFieldBase acc;
    UpgradeFieldBase hp;
    UpgradeFieldBase oil;
    UpgradeFieldBase oilsave;
    UpgradeFieldBase danqi;
    UpgradeFieldBase danqifill;
    UpgradeFieldBase ot;
    UpgradeFieldBase lrspeed;
    UpgradeFieldBase lrdriftspeed;
    PriceField price;
    int maxLv;
    int id;

    public CarEnhance(Car car)
    {
        id = car.ID;
        maxLv = car.MaxLevel;
        ms = Load(car.MS);
        acc = Load(car.Acc);
        atk = Load(car.ATK);
        def = Load(car.DEF);
        hp = Load(car.HP);
        oil = Load(car.OilAmount);
        oilsave = Load(car.OilSavePercent);
        danqi = Load(car.DanQiLimit);
        danqifill = Load(car.DanQiFillPercent);
        ot = Load(car.OT);
        lrspeed = Load(car.LRSpeed);
        lrdriftspeed = Load(car.LRDriftSpeed);
        // EnhanceCost uses the PriceField formats, not Load.
        price = new PriceField(car.EnhanceCost);
    }

    /// <summary>
    /// Picks a field type by entry count. No entries give a constant of 0. One entry that parses as
    /// a float gives a constant of that value, one that does not parse goes to LinearField, and two
    /// or more entries build an LVField.
    /// </summary>
    public static UpgradeFieldBase Load(string[] metas)
    {
        int length = metas.Length;
        UpgradeFieldBase field = null;
        if (length <= 0)
        {
            string error = string.Format("升级数据未填写");
            return new ConstantField(int.MaxValue, 0);
        }
        else if (length == 1)
        {
            //   常量
            float value;
            // Parsing uses the invariant culture and allows thousands separators, so "1,200.5"
            // reads as 1200.5 whatever the device locale.
            if (float.TryParse(metas[0], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
            {
                field = new ConstantField(int.MaxValue, value);
            }
            //   线性
            else
            {
                field = new LinearField(metas[0]);
            }

            Check(field, 0, 0, "描述信息有误");
        }
        //   一段
        else
        {
            field = new LVField(metas);
        }
        return field;
    }

    /// <summary>
    /// Calls to this method compile only when UNITY_EDITOR is defined; player builds drop every
    /// call site.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void Check(UpgradeFieldBase data, int id, int max, string fieldName = "")
    {
        if (data is ConstantField)
        {
            return;
        }
    }

    /// <summary>
    /// Builds a new CarEnhanceProperty for one level. The int casts truncate toward zero, so 12.9
    /// becomes 12. oilsave, danqifill, lrspeed and lrdriftspeed keep their float values.
    /// </summary>
    public CarEnhanceProperty GetLv(int value)
    {
        CarEnhanceProperty property = new CarEnhanceProperty();
        property.ms = (int)ms.Get(value);
        property.acc = (int)acc.Get(value);
        property.atk = (int)atk.Get(value);
        property.def = (int)def.Get(value);
        property.hp = (int)hp.Get(value);
        property.oil = (int)oil.Get(value);
        property.oilsave = oilsave.Get(value);
        property.danqi = (int)danqi.Get(value);
        property.danqifill = danqifill.Get(value);
        property.ot = (int)ot.Get(value);
        property.lrspeed = lrspeed.Get(value);
        property.lrdriftspeed = lrdriftspeed.Get(value);
        property.lv = value;
        // pt and price are copied out at once because the linear price form reuses one Cost object
        // across calls.
        PriceField.Cost priceValue = price.Get(value);
        property.pt = priceValue.pt;
        property.price = priceValue.price;
        return property;
    }
}



/// <summary>
/// Builds one CarEnhance per car id on first request and keeps it for the life of this instance.
/// </summary>
public class CarEnhanceSearch
{
    /// <summary>
    /// id--cost
    /// </summary>
    public Dictionary<int, CarEnhance> cache;

    public CarEnhanceSearch()
    {
        cache = new Dictionary<int, CarEnhance>(8);
    }

    /// <summary>
    /// The first call for an id reads the Car row and builds its curves; later calls return the
    /// same object.
    /// </summary>
    public CarEnhance Load(int carID)
    {
        if (!cache.ContainsKey(carID))
        {
            Car car = CsvTable<Car>.GetRow(carID);
            cache.Add(carID, new CarEnhance(car));
        }
        return cache[carID];
    }
}



/// <summary>
/// Pairs a stat name with its value label. head is the key CarPropertyBoard.Bind uses to find and
/// reuse an existing row.
/// </summary>
public class CarPropertyBind
{
    public string head { get; private set; }
    public object data;
    bool isPercent;
    /// <summary>
    /// Assigned by CarPropertyBoard.Bind after the row is instantiated; Update writes to it, so it
    /// must be set first.
    /// </summary>
    public UILabel lbBody;

    public CarPropertyBind(string name, object data, bool isPercent = false)
    {
        this.head = name;
        this.data = data;
        this.isPercent = isPercent;
    }

    /// <summary>
    /// isTiSheng wraps the text in the NGUI color tags [FF0000]...[-], which show it in red.
    /// </summary>
    public void Update(object newData, bool isTiSheng = false)
    {
        data = newData;
        string logic = GetFormat(data);
        if (isTiSheng)
        {
            logic = string.Format("[FF0000]{0}[-]", logic);
        }

        lbBody.text = logic;
    }

    /// <summary>
    /// Percent mode uses the standard p format, which multiplies by 100 with two decimals under the
    /// current culture: 0.15 shows as about 15.00%. Other values use their default text.
    /// </summary>
    string GetFormat(object temp)
    {
        string logic = string.Empty;
        if (!isPercent)
        {
            logic = string.Format("{0}", temp);
        }
        else
        {
            logic = string.Format("{0:p}", temp);
        }
        return logic;
    }
}



/// <summary>
/// Popup listing the stats of one car level, one row per stat. Rows are created on first use and
/// only updated afterwards.
/// </summary>
public class CarPropertyBoard : UIPopup
{
    const string GaiZaoFormat = "改造消耗{0}:{1}";

    public UILabel lbLv;

    public CarBasic carIntro;

    public UIGrid psGrid;

    public GameObject propertyPrefab;

    /// <summary>
    /// Rows keyed by head text; OnLoad creates the list empty, and Bind fills it.
    /// </summary>
    List<CarPropertyBind> binds;

    /// <summary>
    /// Grid layout runs only on the first Load, when rows are created; later loads only rewrite
    /// labels.
    /// </summary>
    bool isFirstBind = true;

    public override void OnLoad()
    {
        base.OnLoad();
        binds = new List<CarPropertyBind>(6);
    }

    void LoadCarBase(int id)
    {
        carIntro.Show(CarShop.commonData);
    }

    /// <summary>
    /// Fills the board with stats p. A row turns red when the car's improves dictionary holds that
    /// stat's key, with keys paired to stats as in the Bind calls below. FindOwn must return a
    /// record, because own is dereferenced.
    /// </summary>
    public void Load(int carID, CarEnhanceProperty p)
    {
        LoadCarBase(carID);

        //显示玩家当前车辆拥有的配件（是改造前减少了配件数量）
        OwnCar own = Save.GetCarData().FindOwn(carID);
        Dictionary<string, PJChildProperty> upgrades = own.improves;

        //显示玩家还没有升级的车辆属性
        PlayerInfo.UsePeiJian(own);

        // Each name is also the row's lookup key, so changing a label here adds a new row instead
        // of updating the old one.
        Bind("最大速度:", p.ms, upgrades.ContainsKey("1"));
        Bind("加速度:", p.acc, upgrades.ContainsKey("2"));

        Bind("燃气上限:", p.oil, upgrades.ContainsKey("5"));
        Bind("节油性能:", p.oilsave, upgrades.ContainsKey("6"), true);
        Bind("血量:", p.hp, upgrades.ContainsKey("4"));

        Bind("氮气上限:", p.danqi, upgrades.ContainsKey("3"));
        Bind("漂移集氮:", p.danqifill, upgrades.ContainsKey("8"));

        Bind("超车加速:", p.ot, upgrades.ContainsKey("7"));

        lbLv.text = string.Format("Lv.{0}", p.lv);

        if (isFirstBind)
        {
            isFirstBind = false;
            psGrid.Reposition();
        }

        OnPopIn(-100000);
    }

    /// <summary>
    /// Updates the row whose head equals name, or creates one by adding propertyPrefab under the
    /// grid, writing name into its root label and using its first child's label for the value.
    /// isPercent takes effect only when the row is created.
    /// </summary>
    void Bind(string name, object value, bool isPJTiSheng = false, bool isPercent = false)
    {
        CarPropertyBind bind = binds.Find((CarPropertyBind one) => { return one.head == name; });
        if (bind != null)
        {
            bind.Update(value, isPJTiSheng);
        }
        else
        {
            CarPropertyBind binder = new CarPropertyBind(name, value, isPercent);
            binds.Add(binder);

            GameObject child = NGUITools.AddChild(psGrid.gameObject, propertyPrefab);
            UILabel head = child.GetComponent<UILabel>();
            head.text = name;
            // The prefab needs a UILabel on its root and another on its first child.
            binder.lbBody = head.transform.GetChild(0).GetComponent<UILabel>();

            binder.Update(value, isPJTiSheng);
        }
    }
}



/// <summary>
/// 记录
/// 关闭UI时保存
/// </summary>
public static class SaveCheck
{
    /// <summary>
    /// Set by Changed and ChangedAndLeave; OnLeaveUI saves only while this is true.
    /// </summary>
    static bool isChanged;
    public static void Changed()
    {
        isChanged = true;
    }
    /// <summary>
    /// Flags the change and writes the save right away.
    /// </summary>
    public static void ChangedAndLeave()
    {
        isChanged = true;

        if (isChanged)
        {
            Save.SaveData();
        }
    }

    /// <summary>
    /// Called from CarShop.OnHide; writes the save if a change was flagged.
    /// </summary>
    public static void OnLeaveUI()
    {
        if (isChanged)
        {
            Save.SaveData();
        }
    }
}



/// <summary>
/// Header widget for the name, level, grade sprite, power value and star row of a car.
/// </summary>
[System.Serializable]
public class CarIntro
{
    const string DengJiFormat = "{0}级";

    /// <summary>
    /// Number of star slots under starGroup, counted on the first RefleshStar call. It is static,
    /// so it is shared by every instance.
    /// </summary>
    public static int StarCount;

    public UILabel lbName;

    public UILabel lbLv;

    public UILabel lbZhanLi;

    public UISprite imgJieJi;

    public Transform starGroup;
    UISprite[] stars;

    public void Show(int curLv, Car car, int starLevel)
    {
        lbLv.text = string.Format(DengJiFormat, curLv);
        lbName.text = car.Name;
        // car.Level indexes CarGlobal.levels, so it must lie within that array.
        imgJieJi.spriteName = CarGlobal.levels[car.Level];
        lbZhanLi.text = CarGlobal.GetZhanLi(car.ID, 1).ToString();

        RefleshStar(starLevel);
    }

    /// <summary>
    /// Caches the star sprites from starGroup's children on first use, then colors the first
    /// starLevel stars white and the rest black. With 5 slots and starLevel 3, slots 0-2 turn white
    /// and 3-4 black; 0 or less lights none.
    /// </summary>
    private void RefleshStar(int starLevel)
    {
        if (stars == null)
        {
            StarCount = starGroup.childCount;
            stars = new UISprite[StarCount];
            for (int i = 0; i < StarCount; i++)
            {
                stars[i] = starGroup.GetChild(i).GetComponent<UISprite>();
            }
        }

        bool value = false;
        for (int i = 0; i < stars.Length; i++)
        {
            value = i < starLevel;
            stars[i].color = value ? UnityEngine.Color.white : UnityEngine.Color.black;
        }
    }
}



/// <summary>
/// Caches image names by car id, found through the car's ImgID in the Img table.
/// </summary>
public class QuickCarImgSearch
{
    /// <summary>
    /// id--imagename
    /// </summary>
    Dictionary<int, string> imgDic;

    public QuickCarImgSearch()
    {
        imgDic = new Dictionary<int, string>(8);
    }

    /// <summary>
    /// Returns null without caching when the id has no Car row, so a missing id is looked up again
    /// on every call. The Img row for ImgID must exist.
    /// </summary>
    public string Get(int id)
    {
        if (!imgDic.ContainsKey(id))
        {
            Car car = CsvTable<Car>.GetRow(id);
            if (car == null)
            {
                return null;
            }
            int imgID = car.ImgID;
            string img = CsvTable<Img>.GetRow(imgID).Name;
            imgDic.Add(id, img);
        }

        return imgDic[id];
    }
}



/// <summary>
/// One selection slot showing the chosen car's icon; an id of 0 or less means empty.
/// </summary>
[System.Serializable]
public class CarStatus
{
    public int id { get; private set; }

    public bool isEnable { get { return id > 0; } }

    public SimpleIcon icon;

    public UIButton button;

    public void Clear()
    {
        icon.imgContent.cachedGameObject.SetActive(false);
    }

    /// <summary>
    /// Records carID even when it is 0 or less, which makes isEnable false and hides the icon.
    /// Otherwise it loads the car image and sizes the content to the back sprite.
    /// </summary>
    public void Choose(int carID)
    {
        id = carID;
        if (carID <= 0)
        {
            Clear();
            return;
        }

        string img = CarGlobal.imgSearch.Get(carID);

        icon.SetContent(img, 1f, null);
        UIGlobal.Resize(icon.imgContent, icon.imgBack);
        icon.imgContent.cachedGameObject.SetActive(true);
    }
}



/// <summary>
/// Keeps the race and jieLi slots in step with CarSave. One car can fill only one of the two slots.
/// </summary>
[System.Serializable]
public class PlayCarStatus
{
    public CarStatus race;

    public CarStatus jieLi;

    CarSave save;

    CarShop shop;

    public event Action raceCarUpdate;

    /// <summary>
    /// Must run before any button press, since the handlers read shop and save; it also wires both
    /// buttons.
    /// </summary>
    public void Init(CarShop shop)
    {
        this.shop = shop;
        race.icon.Awake();
        jieLi.icon.Awake();

        EventDelegate.Add(race.button.onClick, ForRace);
        EventDelegate.Add(jieLi.button.onClick, ForJieLi);

        save = Save.GetCarData();
    }

    /// <summary>
    /// Puts the shop's shown car in the race slot and ignores cars that are not owned. If the car
    /// is in the jieLi slot, the two slots swap: with race=1 and jieLi=3, choosing 3 gives race=3
    /// and jieLi=1.
    /// </summary>
    public void ForRace()
    {
        int carID = shop.car.ID;
        if (!save.IsOwn(carID)) { return; }
        if (race.id == carID)
        {
            UINotify.Show("拓海：当前车已经上场！");
            return;
        }

        if (carID == jieLi.id)
        {
            //  交换
            int swapID = race.id;
            race.Choose(jieLi.id);
            jieLi.Choose(swapID);
            save.jieLi = jieLi.id;
        }
        else
        {
            //  选中
            race.Choose(carID);
        }

        // The race choice is written to the save in every branch. In the swap branch, the
        // relay id held in the save is updated as well.
        save.selected = race.id;

        // Listeners are notified only after the save holds the new race id.
        if (raceCarUpdate != null)
        {
            raceCarUpdate();
        }
    }

    /// <summary>
    /// Puts the shown car in the jieLi slot unless it is already there or is the race car. Cars
    /// that are not owned are ignored without a message.
    /// </summary>
    public void ForJieLi()
    {
        int carID = shop.car.ID;
        if (!save.IsOwn(carID)) { return; }

        if (jieLi.id != carID)
        {
            //  选中
            if (race.id == carID)
            {
                UINotify.Show("拓海：上场车不能接力！");
                return;
            }
            jieLi.Choose(carID);
            save.jieLi = jieLi.id;
        }
        else
        {
            UINotify.Show("拓海：当前车已经为接力车！");
        }
    }
}



/// <summary>
/// Garage screen controller. It keeps the shown car and its save record and routes enhance, modify,
/// compose and evolve actions to popups and the save.
/// </summary>
public class CarShop : UIBase
{
    CarSave carSave;

    /// <summary>
    /// Set by CheckSpecialStory; OnDisable then copies the save's selected car to
    /// PlayerInfo.carSelected once and clears it.
    /// </summary>
    bool isRefreshCurCar;

    public SwitcherLayout layout;

    CarSwitch switcher;

    public QuickCarCompose quickCompose;

    public CarModify modify;

    public CarIntro intro;

    public PeiJianPromote pjPromote;

    public CarPMiniBoard miniBoard;

    public Car car { get; private set; }

    /// <summary>
    /// True once the star count reaches the number of PeiJianGroups, so no modify step remains;
    /// needs own and car from SwitchTo.
    /// </summary>
    public bool isTopStar
    {
        get
        {
            return own.star >= car.PeiJianGroups.Length;
        }
    }

    public ParticlePlayer nameParticle;

    UIEnhancePopup enhancePopup;

    bool isCarsReload = true;

    public UIButton m_OneKeyMax;
    static int m_choice;
    /// <summary>
    /// Returns -1 until a car has been switched to.
    /// </summary>
    public int GetCurCarImgID()
    {
        if(car != null)
        {
            return car.ImgID;
        }
        return -1;
    }
    /// <summary>
    /// Records the shown car at MaxLevel and flags the save as changed. It then refreshes as a
    /// max-level upgrade, so the evolve hint can appear.
    /// </summary>
    public void OneKeyMaxSucces()
    {
        GameAnalyzeLM.Instance.SetUserEnhanceCarLevelCount(car.ID, car.MaxLevel);
        Save.GetCarData().Record(car.ID, car.MaxLevel, true);
        SaveCheck.Changed();
        RefleshCarMax(true);
    }
    /// <summary>
    /// 一键满级赠送车辆，后续如有购买操作需刷新界面显示
    /// </summary>
    /// <param name="carId"></param>
    public void RefleshCarShopShow(int carId)
    {
        // Reacts only for the shown car; SwitchTo reloads car and own from the save before the
        // switcher is told of the purchase.
        if(carId == car.ID)
        {
            SwitchTo(car.ID);
            switcher.OnPurchased();
        }
    }

    /// <summary>
    /// 强化满级或进阶状态刷新
    /// </summary>
    /// <param name="isMax"></param>
    public void RefleshCarMax(bool isMax)
    {
        if (isMax)
        {
            if (car.NextEvolutionID > 0)
            {
                UINotify.Show("恭喜你，可以进阶了！！");
            }
        }
        RefleshModifyStatus();
        RefleshIntro();
        PlayerInfo.UpdateZhanLi();
    }

    /// <summary>
    /// Shows the unlock text for the shown car in a one-button dialog; empty text shows nothing.
    /// </summary>
    private void ShowLockInfo()
    {
        string info = UnlockManager.car[car.ID].GetInfo();
        if (!string.IsNullOrEmpty(info))
            UIManager.GetUI<UIDialog>(true).Show("确定", string.Empty, info, null, null);
    }

    /// <summary>
    /// Wires the subscriptions for this screen. commonData is static and replaced here, which
    /// resets the shared header data that CarPropertyBoard reads.
    /// </summary>
    public override void OnLoad()
    {
        base.OnLoad();

        //  加载
        switcher = CarSwitch.instance;

        carSave = Save.GetCarData();

        quickCompose.Load();

        modify.Init();
        modify.showDrop += ShowLockInfo;

        CarModify.sell.success += () =>
        {
            SwitchTo(car.ID);
            switcher.OnPurchased();
        };

        pjPromote.max += () =>
        {
            RefleshIntro();
        };

        EventManager.RegisterEvent(EventKey.RefleshSlots, pjPromote.Reflesh);

        commonData = new CarCommonData();

        // Takes the first gift bag entry whose m_UIName is UIEnhancePopup. ShowOneKeyMax and
        // RefleshModifyStatus read it, so such an entry must exist.
        var giftBagDataParData = GiftBagPopManager.Instance.GetGiftBagPopObjectDic();
        foreach(var kvp in giftBagDataParData.Values)
        {
            if(kvp.m_UIName == "UIEnhancePopup")
            {
                m_GiftBagPopObject = kvp;
                break;
            }
        }
        // Requires a direct child named OneKeyMax that carries a UIButton.
        m_OneKeyMax = transform.Find("OneKeyMax").GetComponent<UIButton>();
        EventDelegate.Add(m_OneKeyMax.onClick,ShowOneKeyMax);
    }
    /// <summary>
    /// 车辆以及全部车辆的【一键满级】功能按钮
    /// </summary>
    private Assets.Scripts.GiftBagPopObject.GiftBagPopObject m_GiftBagPopObject;
    /// <summary>
    /// Opens the gift bag detail popup for the one-key-max bag, with CarShop set as the trigger
    /// name.
    /// </summary>
    public void ShowOneKeyMax()
    {
        UnityEngine.Debug.Log("ShowOneKeyMax : "+m_GiftBagPopObject.GiftBagID);
        UIManager.GetUI<UISinglePopupDetail>(true).TriggerPopUIName = "CarShop";
        UIManager.GetUI<UISinglePopupDetail>(true).Show(m_GiftBagPopObject.GiftBagID);
    }

    public void OnPopEnhance()
    {
        // The popup is fetched and subscribed only once, so each upgrade calls RefleshCarMax a
        // single time.
        if (enhancePopup == null)
        {
            enhancePopup = UIManager.GetUI<UIEnhancePopup>(true);
            enhancePopup.upgraded += (bool isMax) =>
            {
                RefleshCarMax(isMax);
            };
        }
        enhancePopup.ShowEnhance(car, own.lv);
    }

    #region 改造
    private UIGaizaoSuccessPopup gaizaoSuccessPopup;
    private UnityEngine.RuntimeAnimatorController upStarController;

    /// <summary>
    /// Modify step, allowed only when every slot is filled and stars are below the PeiJianGroups
    /// count. When the star count then reaches that count and the extra part has not been shown
    /// yet, ShowExtraPart runs when the success popup closes.
    /// </summary>
    public void OnGaiZao()
    {
        if (pjPromote.isSlotsFull && !isTopStar)
        {
            //消耗配件
            pjPromote.OnGaiZaoSuccess();
            //检测升星

            int gunCount = car.PeiJianGroups.Length;
            // own.star is compared after OnGaiZaoSuccess has run.
            if (own.star >= gunCount && !own.isExtraPartVisible)
            {
                //显示额外炮台
                UIManager.GetUI<UIGaizaoSuccessPopup>(true).closed += ShowExtraPart;
            }

            RefleshIntro();
            RefleshModifyStatus();
            PlayerInfo.UpdateZhanLi();
        }
        else if (isTopStar && pjPromote.isSlotsFull)
        {
            UINotify.Show("已改造到最高等级");
        }
        else
        {
            UINotify.Show("装备所需配件后方可改造");
        }
    }

    /// <summary>
    /// 播放升星特效并显示额外炮台
    /// </summary>
    void ShowExtraPart()
    {
        // The flag is set first, so the extra part is shown once per car, and the close handler is
        // cleared so it does not fire again.
        own.isExtraPartVisible = true;
        UIManager.GetUI<UIGaizaoSuccessPopup>(true).closed = null;

        Task task = new Task(PlayExtraAnim(), true);
    }

    /// <summary>
    /// Locks input and swaps the model's animator controller to the up-star one for 1.5 seconds,
    /// then restores the old controller and unlocks. If the model is not loaded, it waits one frame
    /// and unlocks.
    /// </summary>
    IEnumerator PlayExtraAnim()
    {
        Locked(true);

        Transform trans = null;
        switcher.loadedCars.TryGetValue(car.ID, out trans);
        if (trans == null)
        {
            yield return null;
        }
        else
        {
            UnityEngine.Animator animator = trans.GetComponentInChildren<UnityEngine.Animator>();
            if (upStarController == null)
            {
                string animPath = @"Animator/car_UpStarlevel";
                // Loaded from Resources once and kept for later plays.
                upStarController = UnityEngine.Resources.Load<UnityEngine.RuntimeAnimatorController>(animPath);
            }
            UnityEngine.RuntimeAnimatorController before = animator.runtimeAnimatorController;
            animator.runtimeAnimatorController = upStarController;

            yield return new UnityEngine.WaitForSeconds(1.5f);

            animator.runtimeAnimatorController = before;
        }
        Locked(false);
    }

    /// <summary>
    /// true hides the switcher buttons and turns off UIFocus for the top layer; false restores
    /// both.
    /// </summary>
    void Locked(bool value)
    {
        UIFocus.instance.On(UIChange.top, !value, false);
        switcher.btnLayout.isVisible = !value;
    }
    #endregion

    /// <summary>
    /// Sets status on the shown record, calls CarGlobal.ReturnMoney for its id and reloads the view
    /// for that car.
    /// </summary>
    public void OnCompose()
    {
        own.status = true;
        CarGlobal.ReturnMoney(own.id);
        SwitchTo(own.id);
    }

    public void OnShowSuiPianPlace()
    {
        UIChange.instance.ChangeTo("Lottery");
    }

    #region 进阶
    /// <summary>
    /// Snapshot of header data and stats before and after evolving, passed to the success popup.
    /// </summary>
    public struct JinJieProcess
    {
        public int curID;
        public int afterID;

        public CarCommonData infoCur;
        public CarCommonData infoAfter;

        public CarEnhanceProperty enhanceCur;
        public CarEnhanceProperty enhanceAfter;
    }

    private Fee jinJieCost = new Fee();

    CarJinJieAnimation jinjie;

    /// <summary>
    /// Prices the evolve with the enhance cost at own.lv + 1 and asks for confirmation. Currency
    /// type 2 is labeled as diamonds, and any other type as gold.
    /// </summary>
    public void OnJinJie()
    {
        UIDialog dialog = UIManager.GetUI<UIDialog>(true);
        CarEnhanceProperty p = CarGlobal.LoadEnhance(car, own.lv + 1, true);

        jinJieCost.type = p.pt;
        jinJieCost.count = p.price;

        string names = p.pt == 2 ? "钻石" : "金币";
        string data = string.Format("是否花费{0}{1}进阶？", names, p.price);
        dialog.Show("进阶", "取消", data, OnSureJinJie, null);
    }

    //进阶 后绑定新数据
    JinJieProcess advance;

    /// <summary>
    /// Goes on only when Cost reports that the charge succeeded. The old car's stats at its current
    /// level and the new car's stats at level 1 are read before the save changes. Then the save,
    /// switcher and id list move to afterID.
    /// </summary>
    void OnSureJinJie()
    {
        PackData item = Save.GetPackData();
        bool do_yes = false;
        item.Cost((MoneyType)jinJieCost.type, jinJieCost.count, out do_yes, true);

        if (do_yes)
        {
            Main.LostCurrentAndCoin("车辆进阶", (MoneyType)jinJieCost.type, jinJieCost.count);
            Main.SetConsumeTimes("车辆进阶");

            int curID = car.ID;
            int afterID = car.NextEvolutionID;

            CarEnhanceProperty enChanceScurAttr = CarGlobal.enhanceSearch.Load(car.ID).GetLv(own.lv);
            CarEnhanceProperty enChanceAfterAttr = CarGlobal.enhanceSearch.Load(afterID).GetLv(1);
            CarCommonData commonData = new CarCommonData();

            commonData.imgName = CarGlobal.imgSearch.Get(afterID);

            Car after = CsvTable<Car>.GetRow(afterID);
            commonData.jiejiName = CarGlobal.levels[after.Level];
            commonData.name = after.Name;
            commonData.stars = 1;

            // Cloned because SwitchTo, reached through ucPart_evolutioned, overwrites the static
            // commonData.
            advance.infoCur = CarShop.commonData.Clone();
            advance.infoAfter = commonData;

            advance.enhanceCur = enChanceScurAttr;
            advance.enhanceAfter = enChanceAfterAttr;

            advance.curID = curID;
            advance.afterID = afterID;

            carSave.Evolution(curID, afterID);
            switcher.OnJinJie(advance.curID, advance.afterID);
            ucPart_evolutioned(advance.curID, advance.afterID);

            PlayerInfo.UpdateZhanLi();

            UIJinJieSuccessPopup successPopup = UIManager.GetUI<UIJinJieSuccessPopup>(true);
            // Subscribes only when closed has no handlers, so repeated evolves do not stack
            // PlayJinJieEffect.
            if (successPopup.closed == null)
            {
                successPopup.closed += PlayJinJieEffect;
            }
            successPopup.Show(advance.infoCur, advance.infoAfter, GetImprove(advance.enhanceCur, advance.enhanceAfter));
        }
    }

    void PlayJinJieEffect()
    {
        Task task = new Task(OnJinJieEffect(), true);
    }

    /// <summary>
    /// Plays an effect on the current model for one second with input locked.
    /// </summary>
    IEnumerator OnJinJieEffect()
    {
        Locked(true);

        FxLoder _fx = new FxLoder();
        float effectTime = 1f;
        _fx.LoadFx(1034, switcher.curModel, effectTime, true);
        yield return new UnityEngine.WaitForSeconds(effectTime);

        Locked(false);
    }

    /// <summary>
    /// Builds the eight stat rows in a fixed order; only oil saving uses percent format.
    /// </summary>
    public ShuXing[] GetImprove(CarEnhanceProperty cur, CarEnhanceProperty next)
    {
        List<ShuXing> shuXings= new List<ShuXing>();
        shuXings.Add(GetSingleShuXing("最大速度:",cur.ms,next.ms));
        shuXings.Add(GetSingleShuXing("加速度:",cur.acc,next.acc));
        shuXings.Add(GetSingleShuXing("燃气上限:",cur.oil,next.oil));
        shuXings.Add(GetSingleShuXing("节油性能:",cur.oilsave,next.oilsave,true));
        shuXings.Add(GetSingleShuXing("血量:",cur.hp,next.hp));
        shuXings.Add(GetSingleShuXing("氮气上限:",cur.danqi,next.danqi));
        shuXings.Add(GetSingleShuXing("漂移集氮:",cur.danqifill,next.danqifill));
        shuXings.Add(GetSingleShuXing("超车加速:",cur.ot,next.ot));

        return shuXings.ToArray();
    }

    /// <summary>
    /// Example: cur 120 and next 150 give "120 [ff0000]+30[-]", and equal values give "120". In
    /// percent mode, 0.1 to 0.15 shows about "10.00%" followed by a red "+5.00%".
    /// </summary>
    ShuXing GetSingleShuXing(string head, float cur, float next, bool isPercent=false)
    {
        float diff = next - cur;
        string body;
        if (isPercent)
        {
            if(diff != 0)
            {
                body =  string.Format("{0:p} [ff0000]+{1:p}[-]", cur, diff);
            }
            else
            {
                body = string.Format("{0:p}", cur);
            }
        }
        else
        {
            if(diff != 0)
            {
                body = string.Format("{0} [ff0000]+{1}[-]", cur, diff);
            }
            else
            {
                body = cur.ToString();
            }
        }
        ShuXing one= new ShuXing();
        one.head = head;
        one.body = body;

        return one;
    }

    /// <summary>
    /// Replaces the first beforeID in the shared id list, passes the list back to the switcher and
    /// shows afterID. If beforeID is not in the list, the list is left unchanged and the view still
    /// switches.
    /// </summary>
    void ucPart_evolutioned(int beforeID, int afterID)
    {
        int[] ids = CarGlobal.instance.ids;
        for (int i = 0; i < ids.Length; i++)
        {
            if (ids[i] == beforeID)
            {
                ids[i] = afterID;
                break;
            }
        }
        CarGlobal.instance.ids = ids;
        switcher.SetCars(ids);
        SwitchTo(afterID);
    }
    #endregion

    /// <summary>
    /// Subscribes SwitchTo, which OnHide removes again. It then shows the saved selection, or
    /// PlayerInfo.carSelected while StoryCondition.isBeginCheck is set.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        switcher.to += SwitchTo;

        layout.Set(switcher);

        switcher.SetCars(CarGlobal.instance.ids);

        int selected = carSave.selected;
        if (StoryCondition.isBeginCheck)
        {
            selected = PlayerInfo.carSelected;
        }
        switcher.ShowCar(selected, true);
    }

    /// <summary>
    /// The story check runs before the tutorial is entered.
    /// </summary>
    void OnEnable()
    {
        if (!isCached)
        {
            isCached = true;
        }

        CheckSpecialStory();

        Tutorial.instance.Enter(this);
    }

    /// <summary>
    /// When both the latest level and the forced story check match, disables that story condition
    /// and asks OnDisable to copy the selection to PlayerInfo.
    /// </summary>
    public void CheckSpecialStory()
    {
        int curGKId = UIMap.GetLastestLevelByCal();
        UnityEngine.Debug.Log("CheckSpecialStory CurGKId=" + curGKId);

        //4关
        if(curGKId > 0 && curGKId == 4019)
        {
            //检测见面关-车辆界面
            if (StoryCondition.IsTouchCheckForce(6083))
            {
                isRefreshCurCar = true;
                StoryCondition.isBeginCheck = false;
                StoryCondition.SetSpecialDisableCondition(6083, 1);
            }
        }
    }

    bool isCached;

    /// <summary>
    /// Destroys the popups this screen opens and hides one specific car while it is not owned.
    /// </summary>
    private void OnDisable()
    {
        PlayerInfo.UpdateZhanLi();

        if (isRefreshCurCar)
        {
            isRefreshCurCar = false;
            PlayerInfo.carSelected = carSave.selected;
        }

        UIGlobal.Destroy<CarPropertyBoard>();
        UIGlobal.Destroy<UIPJPropertyPopup>();
        UIGlobal.Destroy<UIDropPopup>();
        Tutorial.instance.Leave(this);
        if (!carSave.IsOwn(7))
            CarSwitch.HideSomeCar(7);
    }

    /// <summary>
    /// Unsubscribes SwitchTo and writes the save if SaveCheck flagged a change.
    /// </summary>
    public override void OnHide()
    {
        base.OnHide();
        switcher.to -= SwitchTo;
        switcher.Stop();

        SaveCheck.OnLeaveUI();
    }

    /// <summary>
    /// Header data for the shown car; other classes, such as CarPropertyBoard, read it directly.
    /// </summary>
    public static CarCommonData commonData;

    /// <summary>
    /// Save record of the shown car. It is read without a null check after FindOwn, so FindOwn must
    /// return a record even for cars that are not owned.
    /// </summary>
    OwnCar own;

    /// <summary>
    /// The local bool own shadows the field, and this.own holds the record. Only an owned car
    /// becomes the saved selection. A car that is not owned shows fragment progress when it has
    /// HeChengFrags.
    /// </summary>
    void SwitchTo(int id)
    {
        //  车辆在仓库
        bool own = carSave.IsOwn(id);
        this.own = carSave.FindOwn(id);
        int lv = 1;

        if (own)
        {
            lv = this.own.lv;
            carSave.selected = id;
        }

        nameParticle.Play(true);

        // car must be set before the refreshes below, which read car.ID, car.MaxLevel and
        // car.PeiJianGroups.
        car = CsvTable<Car>.GetRow(id);

        RefleshModifyStatus();

        RefleshIntro();

        bool isVisibleCompose = false;
        if (!own)
        {
            isVisibleCompose = car.HeChengFrags > 0;

            if (isVisibleCompose)
            {
                int nowFrags = carSave.GetComposeFrags(id);
                quickCompose.Show(nowFrags, car.HeChengFrags);
            }
        }
        quickCompose.isVisible = isVisibleCompose;
        commonData.imgName = CarGlobal.imgSearch.Get(id);
        commonData.jiejiName = CarGlobal.levels[car.Level];
        commonData.name = car.Name;
        commonData.stars = this.own.star;

        miniBoard.Reflesh(null);
    }

    public void RefleshIntro()
    {
        intro.Show(own.lv, car, own.star);
    }

    /// <summary>
    /// Here the local own means unlocked. The one-key-max button shows only when status is set, the
    /// level is below MaxLevel and m_GiftsType is 0, and the bag covers all cars or lists this id.
    /// </summary>
    public void RefleshModifyStatus()
    {
        int carID = car.ID;
        bool own = UnlockManager.car.IsUnlock(carID);
        pjPromote.Load(carID, this.own);
        bool can_Gaizao = pjPromote.isSlotsFull && this.own.star < car.PeiJianGroups.Length;
        modify.SetLayout(car, own, this.own, can_Gaizao);
        if (this.own.status && this.own.lv < car.MaxLevel && GiftBagPopManager.Instance.m_GiftsType == 0)
        {
            if (m_GiftBagPopObject.m_AllCarFit || m_GiftBagPopObject.m_CarIdList.Contains(car.ID))
            {
                m_OneKeyMax.gameObject.SetActive(true);
            }
            else
            {
                m_OneKeyMax.gameObject.SetActive(false);
            }
        }
        else
        {
            m_OneKeyMax.gameObject.SetActive(false);
        }

    }

    [System.Obsolete()]
    public static void GetCommonData(int id)
    {
        CarCommonData data = new CarCommonData();

        data.imgName = CarGlobal.imgSearch.Get(id);

        Car car = CsvTable<Car>.GetRow(id);
        data.jiejiName = CarGlobal.levels[car.Level];
        data.name = car.Name;

        commonData.stars = Save.GetCarData().FindOwn(id).star;    //这里需要动态设置
    }

    void Start()
    {

    }

    void Update()
    {

    }
}



/// <summary>
/// Fragment progress bar: its width comes from logicToPx and its text reads cur/full.
/// </summary>
public class FragBar : PropertyBar
{
    public UILabel progressLabel;

    GameObject bar;

    /// <summary>
    /// Uses the stored full; set it first or call the two-argument overload.
    /// </summary>
    public void UpdateProgress(int cur)
    {
        Paste(logicToPx(cur), cur, full);
    }

    public void UpdateProgress(int cur, int full)
    {
        this.full = full;
        UpdateProgress(cur);
    }

    /// <summary>
    /// pxWidth is not computed here; the caller passes it in.
    /// </summary>
    public void Paste(int pxWidth, int cur, int full)
    {
        foreground.width = pxWidth;
        progressLabel.text = string.Format("{0}/{1}", cur, full);
    }

    public override void Load()
    {
        base.Load();
        bar = this.gameObject;
    }

    /// <summary>
    /// Load must have run first, since it caches the GameObject.
    /// </summary>
    public bool isVisible
    {
        set
        {
            bar.SetActive(value);
        }
    }
}



public class PropertyGrid : MonoBehaviour
{
    public UISprite bar;

    public UILabel lbHead;

    public UpgradeProperty property;

    public string[] changes { get; private set; }

    int maxWidth;

    public Action<PropertyGrid> OnClick;

    /// <summary>
    /// Bar width = floor((cur - min) / (max - min) * maxWidth). For example, min 0, max 200, cur 50
    /// and maxWidth 300 give 75.
    /// </summary>
    public void Reflesh(EnhancePresentData data)
    {
        Reflesh(data.head, data.changes);

        if (maxWidth <= 0)
        {
            // Taken from the bar before the first resize, so later calls scale from the original
            // width.
            maxWidth = bar.width;
        }

        bar.width = Mathf.FloorToInt((data.cur - data.min) / (data.max - data.min) * maxWidth);
    }

    /// <summary>
    /// Shows the row again; changes needs at least two entries, before and after.
    /// </summary>
    public void Reflesh(string head, string[] changes)
    {
        Locked(false);
        lbHead.text = head;
        this.changes = changes;
        property.Show(changes, "{0}");
    }

    /// <summary>
    /// The object hides itself and stays hidden until the next Reflesh.
    /// </summary>
    void OnDisable()
    {
        Locked(true);
    }

    void Locked(bool value)
    {
        this.gameObject.SetActive(!value);
    }
}



public class QuickCarCompose : MonoBehaviour
{
    public GameObject window;

    public VariedBtn dropOrHeCheng;

    public const int Drop = 1;
    public const int HeCheng = 2;

    public static bool isComposeReady { get; private set; }

    public FragBar fragBar;

    public UILabel progress;

    float initWidth;

    /// <summary>
    /// Builds a reusable scale-in tween from zero and pauses it until Show restarts it, so Load
    /// must run before Show.
    /// </summary>
    public void Load()
    {
        fragBar.Load();

        appearAnim = HOTween.From(window.transform, .3f, new TweenParms().
            Prop("localScale", Vector3.zero).
            Ease(EaseType.EaseInCubic).
            AutoKill(false));

        appearAnim.Pause();
    }

    Action clicked;
    Tweener appearAnim;

    public void Show(int nowFrags, int full)
    {
        fragBar.full = full;
        fragBar.UpdateProgress(nowFrags);
        // Compose is ready once nowFrags reaches full: 10 of 10 shows the HeCheng button, and 9 of
        // 10 shows Drop. The flag is static, so other code reads the state last shown.
        isComposeReady = nowFrags >= fragBar.full;
        dropOrHeCheng.Show(isComposeReady ? HeCheng : Drop);
        progress.text = string.Format("{0}/{1}", nowFrags, full);

        appearAnim.Restart();
    }

    public bool isVisible
    {
        get
        {
            return window.activeSelf;
        }
        set
        {
            window.SetActive(value);
        }
    }

    void OnDisable()
    {
        window.SetActive(false);
    }
}



[Serializable]
public class UpgradeProperty
{
    public UILabel lbBefore;

    public UILabel lbAfter;

    /// <summary>
    /// datas[0] goes to the before label and datas[1] to the after label.
    /// </summary>
    public void Show(string[] datas, string format = "{0}")
    {
        lbBefore.text =  string.Format(format,datas[0]);
        lbAfter.text = string.Format(format, datas[1]);
    }

    public void Show(string before, string after, string format = "{0}")
    {
        lbBefore.text = string.Format(format, before);
        lbAfter.text = string.Format(format, after);
    }
}



public class ProgressPresentData
{
    public string head;
    public float cur;
    public float max;
}



/// <summary>
/// Input for PropertyGrid.Reflesh: changes holds the before and after texts, and cur, min and max
/// set the bar fill.
/// </summary>
public class EnhancePresentData
{
    public string head;
    public string[] changes;

    public float cur;
    public float max;
    public float min;
}
