/*
 * Computes car stats and combat scores, and handles post-purchase fragment refunds and the
 * sale-trial popup. Stats come from the cached enhance table for a level, optionally plus part
 * bonuses from PlayerInfo, and the combat score is a weighted sum of those stats. The singleton is
 * built at static initialisation. It snapshots owned ids from the save and keeps a TrialInfo that
 * PopupTrial fills and PopupSale reads. The smaller classes are car UI helpers.
 */
using System.Collections.Generic;
using UnityEngine;

using Object = UnityEngine.Object;

public class CarGlobal
{
    public static readonly CarGlobal instance = new CarGlobal();
    /// <summary>
    /// 赛车等级，从低到高，如果遭到修改哈，要记得更根数据表的等级球鞋颜色的代码修改哦。
    /// </summary>
    public static string[] levels = "C,B,A,S,V".Split(',');
    public int[] ids;

    /// <summary>
    /// 句柄缓存
    /// </summary>
    public static readonly CarEnhanceSearch enhanceSearch = new CarEnhanceSearch();
    public static readonly QuickCarImgSearch imgSearch = new QuickCarImgSearch();

    /// <summary>
    /// With isPJCounted, the owned record is passed to PlayerInfo.UsePeiJian, and the part bonuses
    /// are then added onto the returned object.
    /// </summary>
    public static CarEnhanceProperty LoadEnhance(Car c, int lv, bool isPJCounted = true)
    {
        int id = c.ID;
        CarEnhance main = enhanceSearch.Load(id);
        CarEnhanceProperty cost = main.GetLv(lv);
        if (isPJCounted)
        {
            CarSave save = Save.GetCarData();
            var own = save.FindOwn(id);
            //使用了配件
            PlayerInfo.UsePeiJian(own);
            CountOnPj(cost);
        }
        return cost;
    }

    /// <summary>
    /// Int stats take each bonus truncated by the cast, so a bonus of 12.7 adds 12, while oilsave
    /// and danqifill keep their fractions.
    /// </summary>
    static void CountOnPj(CarProperty p)
    {
        if (p == null)
        {
            p = new CarProperty();
        }
        p.ms += (int)PlayerInfo.GetPjProperty(Pj_PType.ms);
        p.acc += (int)PlayerInfo.GetPjProperty(Pj_PType.acc);
        p.danqi += (int)PlayerInfo.GetPjProperty(Pj_PType.danqi);
        p.hp += (int)PlayerInfo.GetPjProperty(Pj_PType.hp);
        p.oil += (int)PlayerInfo.GetPjProperty(Pj_PType.oil);
        p.oilsave += PlayerInfo.GetPjProperty(Pj_PType.oilsave);
        p.ot += (int)PlayerInfo.GetPjProperty(Pj_PType.ot);
        p.danqifill += PlayerInfo.GetPjProperty(Pj_PType.danqifill);
    }

    public static CarEnhanceProperty LoadEnhance(int id, int lv)
    {
        Car c = CsvTable<Car>.GetRow(id);
        return LoadEnhance(c, lv);
    }

    public static int GetMaxLevel(int id)
    {
        return CsvTable<Car>.GetRow(id).MaxLevel;
    }

    /// <summary>
    /// Indices 0-7 of Config.ZhanLiFactors weight the stats, index 8 is added and index 9 scales
    /// the total before rounding, so ten entries are needed. Example: ms 100 with weight 2, all
    /// other stats 0, constant 10 and scale 0.5 gives (200 + 10) × 0.5 = 105. Part bonuses count,
    /// because the two-argument LoadEnhance includes them.
    /// </summary>
    public static int GetZhanLi(int car,int lv)
    {
        CarEnhanceProperty cost = LoadEnhance(car, lv);
        float v = 0;
        float[] factors = Config.ZhanLiFactors;
        v += cost.ms * factors[0];
        v += cost.danqi * factors[1];
        v += cost.oil * factors[2];
        v += cost.oilsave * factors[3];
        v += cost.ot * factors[4];
        v += cost.acc * factors[5];
        v += cost.danqifill * factors[6];
        v += cost.hp * factors[7];
        v += factors[8];
        v *= factors[9];
        return Mathf.RoundToInt(v);
    }
    public static int GetPlayerZhanLi()
    {
        CarSave save = Save.GetCarData();
        int id = save.selected;
        OwnCar own = save.FindOwn(id);
        // Returns 0 when the selected car has no owned record.
        if (own == null) return 0;
        return GetZhanLi(id, own.lv);
    }

    /// <summary>
    /// 直接显示赛车模型上附加的部件
    /// </summary>
    /// <param name="carModel"></param>
    public static void ShowExtraPartDirect(Transform carModel)
    {
        // Matches are found loosely by name and are only ever switched on; a null model does
        // nothing.
        if (carModel != null)
        {
            var wy = ToolDispose.GetFuzzyChild(carModel, "up_WY");
            var dbw = ToolDispose.GetFuzzyChild(carModel, "up_DBW");
            if (wy != null)
            {
                wy.gameObject.SetActive(true);
            }
            if (dbw != null)
            {
                dbw.gameObject.SetActive(true);
            }
        }
    }


    /// <summary>
    /// Leftover compose fragments are zeroed by adding their negative count, then priced by the
    /// car's level, credited and reported. Returns true only when there were any.
    /// </summary>
    public static bool ReturnMoney(int carID)
    {
        CarSave save = Save.GetCarData();
        int owned = save.GetComposeFrags(carID);
        bool finished = owned > 0;
        if (finished)
        {
            //数量清掉
            save.OwnComposeFrags(carID, -owned);
            //发放相应金额
            Fee f = FragExchanges.instance.ReturnMoney(carID, owned);
            Save.GetPackData().Earn(f);
            string word = f.type == (int)MoneyType.Coin ? "金币" : "钻石";
            string n = CsvTable<Car>.GetRow(carID).Name;
            // {3} is the car name, {0} the fragment count, {1} the currency word and {2} the
            // amount.
            string msg = string.Format("恭喜您获得赛车{3}，剩余{0}碎片,返还{1}x{2}",
            owned, word, f.count, n);
            UIManager.GetUI<UIDialog>().Show("确定", string.Empty, msg);
        }
        return finished;
    }


    /// 与销售系统先相关 begin
    /// 编辑器中调试，驱动器中通过界面挂接调用，购买完成回调中设置为完成。
    public void PopupTrial(int carID, string intro, int storyID)
    {
        trial.Set(carID, storyID);
        UIManager.GetUI<CarPromotePopup>().Show(carID, intro, CarPromoteType.Trial);
    }

    /// <summary>
    /// 降价购买-只有阶级经验限购赛车降价时使用
    /// </summary>
    public bool PopupSale()
    {
        //已经弹出了销售促进了，那么不需要继续算了
        CarPromotePopup popup = UIManager.GetUI<CarPromotePopup>(false);
        if (popup != null && popup.InShowing()) return false;
        // Same test as TrialInfo.isEnable: the sale is shown only after PopupTrial has stored
        // positive ids, and the story id is copied to the popup first.
        bool on = trial.id > 0 && trial.storyID > 0;
        if (on)
        {
            popup.storyID = trial.storyID;
            popup.Show(trial.id, string.Empty,  CarPromoteType.Sale);
        }
        return on;
    }
    //end 

    TrialInfo trial;
    /// <summary>
    /// The trial starts cleared, so PopupSale shows nothing until PopupTrial runs.
    /// </summary>
    private CarGlobal()
    {
        CarSave save = Save.GetCarData();
        int size = save.owns.Count;
        ids = new int[size];
        int i = 0;
        foreach (var kv in save.owns)
        {
            ids[i] = kv.Value.id;
            i++;
        }
        trial = new TrialInfo();
    }
}


///注意：进行本地化的时候，需要将这两个中出现的字符，都进行拆分
/// <summary>
/// 赛车通用数据
/// </summary>
public class CarCommonData
{
    public string name;
    public string imgName;
    public string jiejiName;
    public int stars;

    public CarCommonData Clone()
    {
        CarCommonData data = new CarCommonData();
        data.name = name;
        data.imgName = imgName;
        data.jiejiName = jiejiName;
        data.stars = stars;
        return data;
    }
}


[System.Serializable]
public class BtnBind
{
    public int id;
    public string text;
    public UnityEngine.Events.UnityEvent click;
}

[System.Serializable]
public class VariedBtn
{
    public UIButton btn;
    public BtnBind[] binds;

    private UILabel lbName;
    private UISprite imgName;

    /// <summary>
    /// Also serves as the lazy-init flag: Cached sets up only while this is null, so OnClick is
    /// hooked once.
    /// </summary>
    private Dictionary<int, BtnBind> cache;
    public int state { get; private set; }
    protected bool isEnable { get { return binds.Length > 0; } }

    void Cached()
    {
        if (cache == null)
        {
            Transform pnl = btn.transform;
            lbName = pnl.FindChildWidget<UILabel>("Label");
            imgName = pnl.FindChildWidget<UISprite>("Sprite");
            // Falls back to the button's own sprite when it has neither child widget.
            if (lbName == null && imgName == null)
            {
                imgName = btn.GetComponent<UISprite>();
            }
            cache = new Dictionary<int, BtnBind>();
            foreach (var one in binds)
            {
                Add(one);
            }
            EventDelegate.Add(btn.onClick, OnClick);
        }
    }

    /// <summary>
    /// The first bind for each id wins. Text that parses as an integer is replaced in place by the
    /// MulLan text for that key.
    /// </summary>
    void Add(BtnBind bind)
    {
        if (!cache.ContainsKey(bind.id))
        {
            int content = 0;
            if (int.TryParse(bind.text, out content))
            {
                bind.text = MulLan.GetText(content);
            }
            cache.Add(bind.id, bind);
 
        }
    }

    /// <summary>
    /// The bind text is used both as label text and as sprite name; an unknown id throws
    /// KeyNotFoundException.
    /// </summary>
    public void Show(int id)
    {
        Cached();
        state = id;
        if (lbName != null)
        {
            lbName.text = cache[id].text;
        }
        if (imgName != null)
        {
            imgName.spriteName = cache[id].text;
            imgName.MakePixelPerfect();
        }
    }
    public void Show(int id,string text)
    {
        Cached();
        state = id;
        if (lbName != null)
        {
            lbName.text = text;
            // An empty custom text hides the label, while the sprite still uses the bind text.
            if(text==string.Empty)
            {
                lbName.gameObject.SetActive(false);
            }else
            {
                lbName.gameObject.SetActive(true);
            }
        }
        if (imgName != null)
        {
            imgName.spriteName = cache[id].text;
            imgName.MakePixelPerfect();
        }
    }

    void OnClick()
    {
        // Runs the click event of the last shown state.
        cache[state].click.Invoke();
    }
}
