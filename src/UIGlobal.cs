/*
 * Holds constants and static helpers shared by UI screens: format strings, title sprite names,
 * currency sprite names, parenting and sizing helpers, screen adaptation and an atlas cache. It
 * also handles granting items. OwnPropDirect sends a pack to OwnPack, which calls OwnSingleProp
 * for each entry, or sends a single item straight to OwnSingleProp. Each grant writes to the save
 * data and returns PropNode results, which the bag or single popup then shows. It also offers
 * level entry helpers, muting, cost text and path splitting.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// ui之间共享的少量常量类
/// </summary>
public static class UIGlobal
{
    public const string LvFormat = "Lv.{0}";

    public const string ProgressFormat = "{0}/{1}";

    /// <summary>
    /// The p format multiplies by 100 and adds a percent sign as the current culture defines, so
    /// 0.25 shows as about 25 percent.
    /// </summary>
    public const string PercentFormat = "{0:p}";

    public const string XCount = "X{0}";

    /// <summary>
    /// 剧情标题资源
    /// </summary>
    public const string TitleStory = "x_0006_剧情";

    /// <summary>
    /// 战斗标题资源
    /// </summary>
    public const string TitleBattle = "x_0001_射击";

    public const string TitleBoss = "IconBoss";

    /// <summary>
    /// 竞速标题资源
    /// </summary>
    public const string TitleRace = "x_0006_竞速";

    /// <summary>
    /// Separator used by SpiltWidgetPath to split a UI name from a widget path.
    /// </summary>
    public const char PathSeq = '/';

    /// <summary>
    /// Width and height are the design resolution that AdaptiveUI compares against the real screen.
    /// </summary>
    public static int Width = 1136;

    public static int height = 640;

    /// <summary>
    /// Copy of the UIRoot manual height, set by AdaptiveUI; it stays 0 until that method runs with
    /// a UIRoot in the scene.
    /// </summary>
    public static int manualHeight = 0;

    public static string GetCurrencyName(int index)
    {
        // Index 0 gives an empty string and 1 gives "jinbi"; an index outside 0 to 5 throws.
        return MoneySpriteNames[index];
    }

    static string[] MoneySpriteNames = new string[]
    {
        string.Empty,
        "jinbi",
        "zhuanshi",
        "RenMinBi",
        "JiangBei",
        "FuHuoBi",
    };

    public static T GetChildWidget<T>(Transform parent, string childName) where T : UIWidget
    {
        // Transform.FindChild returns null for a missing child, and the GetComponent call then
        // throws.
        return parent.FindChild(childName).GetComponent<T>();
    }

    /// <summary>
    /// Note the argument order, child first, which is the reverse of the GameObject overload. The
    /// local transform is reset so the child sits at the parent's origin with no rotation and unit
    /// scale; only the child's own layer is changed, not its descendants'.
    /// </summary>
    public static void AddChild(Transform child, Transform parent)
    {
        child.parent = parent;
        child.localPosition = Vector3.zero;
        child.localRotation = Quaternion.identity;
        child.localScale = Vector3.one;
        
        child.gameObject.layer = parent.gameObject.layer;
    }

    public static void AddChild(GameObject parent, GameObject child)
    {
        // Does nothing if either object is null.
        if (child != null && parent != null)
        {
            Transform trans = child.transform;
            trans.parent = parent.transform;
            trans.localPosition = Vector3.zero;
            trans.localRotation = Quaternion.identity;
            trans.localScale = Vector3.one;

            child.layer = parent.layer;
        }
        
    }

    /// <summary>
    /// Sets the UIRoot manual height so the design width always fits. If the screen is relatively
    /// taller than 1136x640, the height grows in step with it; otherwise the design height is kept.
    /// Example: 1024x768 gives 768/1024 = 0.75 &gt; 0.563, so manualHeight = 1136 / 1024 * 768 =
    /// 852, while 1920x1080 gives 0.5625 and keeps 640.
    /// </summary>
    public static void AdaptiveUI()
    {
        int w = Width;
        int h = height;
        var root = GameObject.FindObjectOfType<UIRoot>();
        if (root != null)
        {
            // Convert.ToSingle makes both ratios float divisions instead of integer ones.
            if ((Convert.ToSingle(Screen.height) / Screen.width) > (Convert.ToSingle(h) / w))
            {
                root.manualHeight = Mathf.RoundToInt(Convert.ToSingle(w) / Screen.width * Screen.height);
            }
            else
            {
                root.manualHeight = h;
            }
            UIGlobal.manualHeight = root.manualHeight;
        }
    }

    /// <summary>
    /// Adds the local positions of t and every ancestor up to the root. No ancestor scale or
    /// rotation is applied, so the sum is a plain offset from the root.
    /// </summary>
    public static Vector3 GetPxPos(Transform t)
    {
        Vector3 pos = Vector3.zero;
        while (true)
        {
            pos += t.localPosition;
            Transform p = t.parent;
            if (p == null)
                break;
            t = p;
        }
        return pos;
    }

    /// <summary>
    /// Widget的Center，以屏幕像素为单位
    /// </summary>
    /// <param name="widget"></param>
    /// <returns></returns>
    public static Vector3 GetWidgetCenter(UIWidget widget)
    {
        Vector3 leftBottomPx = UIGlobal.GetPxPos(widget.cachedTransform);
        Vector2 offset = widget.pivotOffset;
        // pivotOffset runs from 0 at the left or bottom edge to 1 at the right or top, so this
        // moves from the pivot to the middle. Example: width 100 with a left pivot adds 50, while
        // a centre pivot adds 0.
        leftBottomPx.x += Mathf.RoundToInt(widget.width * (0.5f - offset.x));
        leftBottomPx.y += Mathf.RoundToInt(widget.height * (0.5f - offset.y));
        return leftBottomPx;
    }

    /// <summary>
    /// 调整UISprite大小，使其不超过预定义的宽高，辐射图片的伸缩比
    /// </summary>
    /// <param name="img"></param>
    /// <param name="maxWidth"></param>
    /// <param name="maxHeight"></param>
    public static void ResizeInBox(UISprite img, int maxWidth, int maxHeight)
    {
        float resizeRatio = 1;
        if (img.width > maxWidth || img.height > maxHeight)
        {
            resizeRatio = Mathf.Min((maxWidth * 1.0f / img.width), (maxHeight * 1.0f / img.height));
        }
        img.width = (int)(img.width * resizeRatio);
        img.height = (int)(img.height * resizeRatio);
    }

    /// <summary>
    /// 调整子Widget大小，使其适合父Widget大小
    /// </summary>
    /// <param name="child"></param>
    /// <param name="relativeTo"></param>
    public static void Resize(UIWidget child, UIWidget relativeTo)
    {
        Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(relativeTo.cachedTransform, child.cachedTransform);
        float resizeRatio = 1.0f;
        float cw = child.width;
        float ch = child.height;
        float fw = relativeTo.width;
        float fh = relativeTo.height;
        if (cw > fw)
        {
            resizeRatio = fw / cw;
        }
        if (ch > fh)
        {
            resizeRatio = Mathf.Min(resizeRatio, fh / ch);
           
        }
        child.width = (int)(cw * resizeRatio);
        child.height = (int)(ch * resizeRatio);
    }

    /// <summary>
    /// 百分数格式
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string ToPercent(float value)
    {
        return string.Format(PercentFormat, value);
    }

    /// <summary>
    /// 冻结
    /// </summary>
    /// <param name="value"></param>
    public static void Pause(bool value, bool isPlayPause = true)
    {
        // Sends the pause to PauseGlobal, which handles the tutorial case.
        PauseGlobal.instance.Enable(value, isPlayPause);
    }

    /// <summary>
    /// 已加载过的图集名字，以名字为头，以其对象为值的字典，避免多次加载图集
    /// </summary>
    static Dictionary<string, UIAtlas> loadedAltas = new Dictionary<string, UIAtlas>();

    /// <summary>
    /// Returns null for a null or empty name. A missing prefab is logged and not cached, so a later
    /// call tries to load it again. A prefab with no UIAtlas component caches null under that name.
    /// </summary>
    public static UIAtlas GetAltas(string name)
    {
        UIAtlas atlas = null;
        if (!string.IsNullOrEmpty(name))
        {
            if (!loadedAltas.ContainsKey(name))
            {
                GameObject prefab = Resources.Load("Altas/" + name) as GameObject;
                if (prefab == null)
                {
                    ToolLog.Log(LogUser.All, "不存在altas: " + name);
                    return atlas;
                }
                atlas = prefab.GetComponent<UIAtlas>();
                loadedAltas.Add(name, atlas);
            }
            else
            {
                atlas = loadedAltas[name];
            }
        }
        return atlas;
    }

    /// <summary>
    /// Grants an item by id and, if isPopupNotify is set, shows the result. A pack goes to OwnPack
    /// and the bag popup, and count is ignored for it because each entry carries its own count.
    /// Anything else goes to OwnSingleProp and the single popup. An unknown id logs an error and
    /// grants nothing.
    /// </summary>
    public static void OwnPropDirect(int id, int count = 1, bool isPopupNotify = true, 
        string reason = "")
    {
        Prop p = CsvTable<Prop>.GetRow(id);
        if (p == null)
        {
            Debug.LogError("道具：" + id + " 不存在");
            return;
        }
        PropType type = (PropType)p.Type;
        bool isPack = type == PropType.Pack;
        if (isPack)
        {
            var result = OwnPack(id, reason);
            if (isPopupNotify)
            {
                UIManager.GetUI<UIBagPopup>().Show(result);
            }
        }
        else
        {
            var result = OwnSingleProp(id, count, reason);
            if (isPopupNotify)
            {
                UIManager.GetUI<UISinglePopup>().Show(result);
            }
        }
    }

    /// <summary>
    /// 获得道具，重复获得时返还花费
    /// </summary>
    /// <param name="id"></param>
    public static PropNode OwnSingleProp(int id, int propCount = 1, string reason = "")
    {
        var propTable = CsvTable<Prop>.GetTable();
        Prop prop;
        if (!propTable.TryGetValue(id, out prop))
        {
            return null;
        }
        PropType type = (PropType)prop.Type;
        string nameText = prop.Name;
        bool rebuyed = false;
        switch (type)
        {
            case PropType.Car:
                {
                    int carID;
                    int.TryParse(prop.Value, out carID);
                    // Owning the car already means the item is turned into a refund of the car's
                    // cost, in its own cost type. Own is still called either way, and the
                    // analytics counters are set only for a first ownership.
                    rebuyed = Save.GetCarData().IsOwn(carID);
                    if (rebuyed)
                    {
                        Car car = CsvTable<Car>.GetRow(carID);
                        Save.GetPackData().Earn((MoneyType)car.CostType, car.Cost);
                        Main.GainCurrentAndCoin("重复购买返现", (MoneyType)car.CostType, car.Cost);
                    }
                    Save.GetCarData().Own(carID);

					var carShop = UIManager.GetUI<CarShop>();
					if (carShop.InShowing()) {
						// Keeps an open car shop in step with the new ownership.
						carShop.RefleshCarShopShow(carID);
					}

                    if (!rebuyed)
                    {
                        //统计，用户拥有某款车的数量
                        GameAnalyzeLM.Instance.SetUserHasCarCount(carID);
                        GameAnalyzeLM.Instance.SetUserEnhanceCarLevelCount(carID, 0);
                        GameAnalyzeLM.Instance.SetUserCarStarLevelCount(carID, 0);
                    }
                }
                break;
            case PropType.Girl:
                {
                    int girlID;
                    int.TryParse(prop.Value, out girlID);
                    // Same refund rule as cars, using the girl's recruit cost and cost type.
                    rebuyed = Save.GetGirlData().isHaveTheGirl(girlID);
                    if (rebuyed)
                    {
                        TechGirl girl = CsvTable<TechGirl>.GetRow(girlID);
                        Save.GetPackData().Earn((MoneyType)girl.CostType, girl.RecruitCost);
                        Main.GainCurrentAndCoin("重复购买返现", (MoneyType)girl.CostType, girl.RecruitCost);
                    }
                    Save.GetGirlData().Own(girlID);
                    if (!rebuyed)
                    {
                        GameAnalyzeLM.Instance.SetHasDriverCount(girlID);
                        GameAnalyzeLM.Instance.SetUpgradeDriverCount(girlID, 0);
                    }
                }
                break;
            case PropType.Common:
                {
                    Save.GetPackData().PickBuffProp(id, propCount);
                }
                break;
            case PropType.Diamond:
                {
                    Save.GetPackData().Earn(MoneyType.Diamond, propCount);
                    // An empty reason is logged under the default extra-reward label; the coin and
                    // revive cases below follow the same rule.
                    if (reason.Equals(string.Empty))
                    {
                        Main.GainCurrentAndCoin("额外奖励", MoneyType.Diamond, propCount);
                    }
                    else
                    {
                        Main.GainCurrentAndCoin(reason, MoneyType.Diamond, propCount);
                    }
                }
                break;
            case PropType.Coin:
                {
                    Save.GetPackData().Earn(MoneyType.Coin, propCount);
                    // The gain is logged in the same currency that was earned, Coin or Revive;
                    // the save itself uses that currency too.
                    if (reason.Equals(string.Empty))
                    {
                        Main.GainCurrentAndCoin("额外奖励", MoneyType.Coin, propCount);
                    }
                    else
                    {
                        Main.GainCurrentAndCoin(reason, MoneyType.Coin, propCount);
                    }
                }
                break;
            case PropType.ReviveCoin:
                {
                    Save.GetPackData().Earn(MoneyType.Revive, propCount);
                    if (reason.Equals(string.Empty))
                    {
                        Main.GainCurrentAndCoin("额外奖励", MoneyType.Revive, propCount);
                    }
                    else
                    {
                        Main.GainCurrentAndCoin(reason, MoneyType.Revive, propCount);
                    }
                }
                break;
            case PropType.SuiPian:
                {
                    int tid = int.Parse(prop.Value);
                    // Value here is another item id, and that item's Value is the car the
                    // fragments build, so both ids must be numeric and present in the table.
                    int teachID = int.Parse(propTable[tid].Value);
                    CarSave cs = Save.GetCarData();
                    cs.OwnComposeFrags(teachID, propCount);
                    bool have = cs.IsOwn(teachID);
                    // If the car is already owned, the stored fragments are priced by
                    // FragExchanges and paid out. The node then shows the refund label and the
                    // paid amount instead of the fragment count; fee type 1 is labelled as coins
                    // and anything else as diamonds.
                    if (have)
                    {
                        int count = cs.GetComposeFrags(teachID);
                        var fee = FragExchanges.instance.ReturnMoney(teachID, count);
                        string fContent = fee.type == 1 ? "金币" : "钻石";
                        nameText = string.Format("返还{0}", fContent);
                        propCount = fee.count;
                        Save.GetPackData().Earn(fee);
                        
                    }
                }
                break;
            case PropType.Parts:
                {
                    int tid = int.Parse(prop.Value);
                    Save.GetPeiJianData().InBag(tid, propCount);
                }
                break;
            case PropType.Weapon:
                {
                    int tid = int.Parse(prop.Value);
                    WeaponManager.Instance.UnlockWeapon(tid);
                }
                break;
        }
        // Rebuyed is true only for a duplicate car or girl, and count is formatted with XCount, so
        // 3 becomes "X3".
        PropNode node = new PropNode();
        node.imgID = prop.ImgID;
        node.name = nameText;
        node.PropId = id;
        node.Rebuyed = rebuyed;
        node.count = string.Format(XCount, propCount);
        return node;
    }

    /// <summary>
    /// Grants every entry of the pack in order, with that entry's own count and the shared reason.
    /// Entries whose id is not in the item table return null and are left out of the list.
    /// </summary>
    static BetterList<PropNode> OwnPack(int packID, string reason = "")
    {
        var pack = PropManager.GetPack(packID);
        var propNodes = new BetterList<PropNode>();
        for (int i = 0; i < pack.Count; i++)
        {
            var node = OwnSingleProp(pack[i].PropId, pack[i].PropCount, reason);
            if (node != null)
                propNodes.Add(node);
        }
        return propNodes;
    }

    /// <summary>
    /// 设置UI上的道具图片
    /// </summary>
    public static void SetPropFace(UISprite img, int propID, UIWidget relativeTo = null)
    {
        Prop p = CsvTable<Prop>.GetRow(propID);
        Img pu = CsvTable<Img>.GetRow(p.ImgID);
        img.spriteName = pu.Name;
        img.atlas = GetAltas(pu.Altas);
        img.MakePixelPerfect();
        if (relativeTo != null)
        {
            Resize(img, relativeTo);
        }
    }

    public static void Hide<T>() where T : UIBase
    {
        T ui = UIManager.GetUI<T>(false);
        // Does nothing unless the returned UI exists and is showing.
        if (ui != null && ui.InShowing())
        {
            ui.Hide();
        }
    }

    public static void Destroy<T>() where T : UIBase
    {
        // The class name of T is used as the UI name passed to UIManager.
        string uiName = typeof(T).Name;
        UIManager.DestroyUI(uiName);
    }

    /// <summary>
    /// Prepares the race UI, loads the level scene and enters level id, then destroys the settings
    /// and login UIs. EnterCgShowGK follows the same order, but prepares the CG show instead of a
    /// race.
    /// </summary>
    public static void EnterGK(int id)
    {
        UIChange.instance.SetGuideUIActive(true);
        UIChange.instance.ReadyRace();
        SceneManager.LevelScene();
        SceneManager.EnterScene(id);
        Destroy<UISettings>();
        Destroy<UILogin>();
    }

    public static void EnterCgShowGK(int id)
    {
        UIChange.instance.SetGuideUIActive(true);
        UIChange.instance.ReadyForCgShow();
        SceneManager.LevelScene();
        SceneManager.EnterScene(id);
        Destroy<UISettings>();
        Destroy<UILogin>();
    }

    public static void Mute(bool value)
    {
        int v = 0;
        if (!value)
        {
            v = 1;
        }
        // AudioListener.volume is global, so true silences all audio and false restores it to full
        // volume.
        AudioListener.volume = v;
    }

    static Dictionary<int, string> moneyUnits;

    public static string GetCostTxt(Fee fee)
    {
        // Built on first use. Only fee types 1 to 4 have a format, and any other type throws.
        // Example: type 2 with count 50 formats "{0}钻石" into "50钻石".
        if (moneyUnits == null)
        {
            moneyUnits = new Dictionary<int, string>(4);
            moneyUnits.Add(1, "{0}金币");
            moneyUnits.Add(2, "{0}钻石");
            moneyUnits.Add(3, "{0}元");
            moneyUnits.Add(4, "{0}荣誉币");
        }
        return string.Format(moneyUnits[fee.type], fee.count);
        
    }

    public static bool isInGame = false;

    /// <summary>
    /// 快捷入关，仅供GM调试关卡，要求是关卡存在，难度为1
    /// </summary>
    /// <param name="levelID">如果小于0，则接着往下走关卡</param>
    public static void DirectPlay(int levelID)
    {
        bool notHave = levelID <= 0;
        UIChange.instance.HidePeek();
        PopupControl.instance.CloseAll();
        int id;
        if (notHave)
        {
            UIMap map = UIManager.GetUI<UIMap>();
            id = map.UnlockNext(false);
        }
        else
        {
            id = levelID;
        }
        RaceLevel.Need.Load(id);
        PlayerInfo.Use(GameType.Normal, -1, 1);
        var gkObject = RaceLevel.Need.gk;
        if (gkObject.gkType == GKType.story)
        {
            StoryPlayer.instance.Play();
        }
        else if (gkObject.gkType == GKType.CgShow)
        {
            StoryPlayer.instance.PlayCgShowGk();
            EnterCgShowGK(id);
        }
        else
        {
            var loading = UIManager.GetUI<UILoading>();
            if (loading.InShowing())
            {
                loading.Hide();
            }
            EnterGK(id);
        }
    }

    /// <summary>
    /// UI读取教学设置文件.txt时使用此函数将控件路径字符串拆分为UI名和控件路径
    /// </summary>
    /// <param name="path">字符串路径</param>
    /// <param name="whichUI">要修改的UI</param>
    /// <param name="realPath">控件的路径</param>
    public static void SpiltWidgetPath(string path, out string whichUI, out string realPath)
    {
        // The split count of 2 breaks only at the first separator. Example: "UIMap/Panel/Btn"
        // gives whichUI "UIMap" and realPath "Panel/Btn", while "UIMap" alone gives an empty
        // realPath.
        string[] s = path.Split(new char[] { PathSeq }, 2);
        whichUI = s[0];
        if (s.Length >= 2)
        {
            realPath = s[1];
        }
        else
        {
            realPath = string.Empty;
        }
    }

    /// <summary>
    /// Formats amounts of 10000 or more with localized texts 103 and 104. Example: 30000 uses text
    /// 103 with 3; 25000 uses text 104 with 2 and 5000; 9999 and any negative value come back as
    /// plain digits.
    /// </summary>
    public static string ToWan(int cost)
    {


        int bigPart = cost / 10000;

        if (bigPart > 0)
        {
            int littlePart = cost % 10000;
            if (littlePart == 0)
            {
                return string.Format(MulLan.GetText(103), bigPart);
            }
            else
            {
                return string.Format(MulLan.GetText(104), bigPart, littlePart);
            }
        }
        else
        {
            return cost.ToString();
        }
    }

    public static int girlGroup = 3;
}

/// <summary>
/// Result of one grant, as shown in the popups. name may hold a refund label instead of the item
/// name, and count is already formatted text such as "X3".
/// </summary>
public class PropNode
{
    /// <summary>
    /// 图片ID
    /// </summary>
    public int imgID;

    /// <summary>
    /// 配置表name
    /// </summary>
    public string name;

    /// <summary>
    /// X*
    /// </summary>
    public string count;

    public int PropId;

    public bool Rebuyed;
}
