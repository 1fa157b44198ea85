/*
 * Runs the car enhancement popup. ShowEnhance loads the enhance rows for the current, next, first
 * and top levels; each enable then builds one grid row per property whose value changes at the
 * next level, adding new rows over time. A one-level upgrade is paid through Bill; upgrade-to-max
 * totals the remaining level prices into one fee of money type 2 and asks for confirmation in a
 * dialog; the gift view buys a store item instead. Every path ends in OnSave, which records the
 * level and raises upgraded. The file also defines ShuXing and the obsolete AreaGrid layout
 * helper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIEnhancePopup : UIPopup
{
    public UIGrid grid;
    public GameObject prefab;
    public UILabel OneKeyMaxDesc;
    public UIButton OnKeyBuy;
    public UILabel Title;
    public GameObject Properties;
    public UIButton BtnEnhance;
    public UIButton BtnEnhanceAll;
    private int m_ItemId;
    public Cost cost;
    private List<EnhancePresentData> datas;
    private List<PropertyGrid> ps;
    public event Action<bool> upgraded;
    int index;
    bool isLoad = false;
    CarEnhanceProperty cur, next, max, min;
    int curLv;
    /// <summary>
    /// Minimum number of seconds between adding two new rows in LoadGrids.
    /// </summary>
    public float interval = 0.1F;

    public override void OnLoad()
    {
        base.OnLoad();
        datas = new List<EnhancePresentData>();
        ps = new List<PropertyGrid>(2);
        closed += CloseUI; 
    }

    void CloseUI()
    {
        Debug.Log("UIEnhancePopup: closed.");
    }

    Fee maxFee;
    public override void OnShow()
    {
        base.OnShow();
    }

    /// <summary>
    /// First refreshes the existing rows with the first ps.Count entries of datas. It then adds
    /// count rows, at most one per frame and at least interval seconds apart, filling each with the
    /// next entry. With 3 rows and 8 entries, 5 rows are added over about half a second at the
    /// default interval.
    /// </summary>
    IEnumerator LoadGrids(int count)
    {
        int index = 0;
        for (index = 0; index < ps.Count; index++)
        {
            ps[index].Reflesh(datas[index]);
            grid.Reposition();
        }
        float startTime = Time.time;
        var group = grid.gameObject;
        for (int i = 0; i < count;)
        {
            if (Time.time >= startTime + interval)
            {
                startTime = Time.time;
                var obj = NGUITools.AddChild(group, prefab);
                PropertyGrid script = obj.GetComponent<PropertyGrid>();
                script.Reflesh(datas[index]);
                ps.Add(script);
                index++;
                grid.Reposition();
                i++;
            }
            yield return null;
        }
    }

    void OnEnable()
    {
        Reflesh();
        Tutorial.instance.Enter(this);
    }

    /// <summary>
    /// Restores the enhance view that the gift view hid, then rebuilds datas; the rebuild is
    /// skipped before OnLoad has created datas.
    /// </summary>
    void Reflesh()
    {
        OnKeyBuy.gameObject.SetActive(false);
        OneKeyMaxDesc.gameObject.SetActive(false);
        Properties.SetActive(true);
        BtnEnhance.gameObject.SetActive(true);
        BtnEnhanceAll.gameObject.SetActive(true);
        Title.text = "赛车强化";
        if (datas == null)
        {
            return;
        }
        datas.Clear();
        // ShowProperty adds a row only when the value differs between cur and next, so at the top
        // level, where next is cur, no rows are built.
        ShowProperty("最高速", cur.ms, next.ms, min.ms, max.ms);
        ShowProperty("加速度", cur.acc, next.acc, min.acc, max.acc);
        ShowProperty("燃气上限", cur.oil, next.oil, min.oil, max.oil);
        ShowProperty("节油性能: ", cur.oilsave, next.oilsave, min.oilsave, max.oilsave, true);
        ShowProperty("血量", cur.hp, next.hp, min.hp, max.hp);
        ShowProperty("氮气上限", cur.danqi, next.danqi, min.danqi, max.danqi);
        ShowProperty("漂移集氮", cur.danqifill, next.danqifill, min.danqifill, max.danqifill);
        ShowProperty("超车加速", cur.ot, next.ot, min.ot, max.ot);

        // Stops an earlier run that is still adding rows, so that two runs do not both add rows.
        // The string overload is needed to stop a coroutine that was started by name.
        StopCoroutine("LoadGrids");
        var diff = datas.Count - ps.Count;
        if (diff > 0)
        {
            StartCoroutine("LoadGrids", diff);
        }
        else
        {
            for (int i = 0; i < datas.Count; i++)
            {
                ps[i].Reflesh(datas[i]);
                grid.Reposition();
            }
        }
    }

    /// <summary>
    /// Switches the popup to the purchase view for a store item and shows that item's cost. The
    /// guide UI hidden here is shown again in store_dealSuccess.
    /// </summary>
    public void Refle2shOneKeyMaxGift(int itemId)
    {
        UIChange.instance.SetGuideUIActive(false);
        OnKeyBuy.gameObject.SetActive(true);
        OneKeyMaxDesc.gameObject.SetActive(true);
        Properties.SetActive(false);
        BtnEnhance.gameObject.SetActive(false);
        BtnEnhanceAll.gameObject.SetActive(false);
        Title.text = "便捷服务";

        StoreItem mStoreItem = CsvTable<StoreItem>.GetRow(itemId);
        m_ItemId = itemId;
        OneKeyMaxDesc.text = string.Format("花费{0}元，即可轻松让车辆满级哦", mStoreItem.Cost);
        OnKeyBuy.transform.Find("Label").GetComponent<UILabel>().text = string.Format("{0}元",mStoreItem.Cost);
    }

    /// <summary>
    /// Subscribes before buying so that the result reaches store_dealSuccess, then pops out without
    /// waiting for the result.
    /// </summary>
    public void Buy()
    {
        UISellHub.Store.dealSuccess += store_dealSuccess;
        UISellHub.Store.Item_buy(m_ItemId, false, 1);
        OnPopOut();

    }

    void store_dealSuccess(bool success,int id,int way)
    {
        if (success)
        {
            GameAnalyzeLM.Instance.PayPointPaySuccessCount(id);
            Debug.Log("购买成功");
            GiftBagOneKeyMaxLevelSuccess();
        }
        else
        {
            Debug.Log("购买失败");
        }
        // Unsubscribes after every result, so each later Buy adds exactly one handler.
        UISellHub.Store.dealSuccess -= store_dealSuccess;
        UIChange.instance.SetGuideUIActive(true);
    }


    public void OnEnhance()
    {
        Upgrade1Lv();
    }

    /// <summary>
    /// Works only for an owned car. Sums the prices of each level from the current one up to
    /// MaxLevel - 1, keeping pt 1 and pt 2 apart; other pt values add nothing. The pt 1 total is
    /// divided by Config.CoinToDiamond, floored and added to the pt 2 total. For example, pt 1
    /// prices of 550 with a ratio of 100 plus pt 2 prices of 3 give a fee of 5 + 3 = 8.
    /// </summary>
    public void OnEnhanceMax()
    {
        int ID = car.ID;
        OwnCar own = Save.GetCarData().FindOwn(ID);
        if (own.status)
        {
            int lv = own.lv;
            int HuoBi = 0;
            int ZS = 0;
            for (; lv < car.MaxLevel; lv++)
            {
                CarEnhanceProperty cep = CarGlobal.LoadEnhance(ID, lv);
                if (cep.pt == 1)
                {
                    HuoBi += cep.price;
                }
                else if (cep.pt == 2)
                {
                    ZS += cep.price;
                }
            }
            int price = Mathf.FloorToInt((float)HuoBi / Config.CoinToDiamond);
            ZS += price;

            if (maxFee == null)
            {
                maxFee = new Fee();
            }
            maxFee.type = 2;
            maxFee.count = ZS;
            string msg = string.Format("是否花费{0}颗钻石将赛车升级至满级?", ZS);
            UIManager.GetUI<UIDialog>(true).Show("立即升满", "取消", msg, UpgradeMaxSuccess, null);
		}
    }

    /// <summary>
    /// Runs when the dialog is confirmed. The car is saved at MaxLevel only if Cost reports success
    /// through succ.
    /// </summary>
    private void UpgradeMaxSuccess() {
        bool succ = false;
        Save.GetPackData().Cost((MoneyType)maxFee.type, maxFee.count, out succ, true);
        if (succ)
        {
            Main.LostCurrentAndCoin("车辆强化", (MoneyType)maxFee.type, maxFee.count);
            Main.SetConsumeTimes("车辆强化");
            OnSave(car.ID, car.MaxLevel, true);
            GameAnalyzeLM.Instance.SetUserEnhanceCarLevelCount(car.ID, car.MaxLevel);

		}
    }

    public void GiftBagOneKeyMaxLevelSuccess()
    {
        GameAnalyzeLM.Instance.SetUserEnhanceCarLevelCount(car.ID, car.MaxLevel);
        OnSave(car.ID, car.MaxLevel, true);
    }


    /// <summary>
    /// Levels priced in MoneyType.RMB are not paid here. Other types go through Bill, which is
    /// given UpgradeSuccess as its callback.
    /// </summary>
    private void Upgrade1Lv()
    {
        if (cost.type != MoneyType.RMB)
        {
            Bill.instance.Cost(cost.type, cost.count, UpgradeSuccess); 
        }
    }

    /// <summary>
    /// curLv is raised before GetUpgradeProperty so that the labels, cur, next and the shown price
    /// all move to the new level; Reflesh then lists what the following step changes.
    /// </summary>
    void UpgradeSuccess(bool isSuccess, object[] paras)
    {
        if (!isSuccess)
        {
            return;
        }
        int id = car.ID;
        curLv++;
        bool isMax = GetUpgradeProperty(curLv);
        Reflesh();
        OnSave(id, curLv, isMax);
        GameAnalyzeLM.Instance.SetUserEnhanceCarLevelCount(id, curLv);
        if (StoryManager.isRunningTheStory(6061))
        {
            StoryCondition.SetSpecialDisableCondition(6061, 1);
        }

        Main.LostCurrentAndCoin("车辆强化", cost.type, cost.count);
        Main.SetConsumeTimes("车辆强化");
    }

    /// <summary>
    /// Returns false when the car has no owned record; otherwise returns true once its level
    /// reaches CarGlobal.GetMaxLevel.
    /// </summary>
    public static bool IsMaxLevelOfTheCar(int idCar)
    {
        bool isMax = false;
        var own = Save.GetCarData().FindOwn(idCar);
        if (own != null)
        {
            int max = CarGlobal.GetMaxLevel(own.id);
            if (own.lv >= max)
            {
                isMax = true;
            }
        }
        return isMax;
    }

    /// <summary>
    /// Records the level and marks the save data as changed. The popup is closed, by running the
    /// close button's handlers, only on a max-level save and only when upgraded has a subscriber.
    /// </summary>
    void OnSave(int carID, int realLv, bool isMax)
    {
        Save.GetCarData().Record(carID, realLv, isMax);
        SaveCheck.Changed();
        if (upgraded != null)
        {
            upgraded(isMax);
            if (isMax)
            {
                EventDelegate.Execute(closeBtn.onClick);
            }
        }
    }

    /// <summary>
    /// Returns whether curLv is at or above the car's max level, and updates the level labels and
    /// the cost display. min and max are loaded only once per showing, while cur and next are
    /// reloaded on every call. At max level, next is set to cur, so no changes are listed.
    /// </summary>
    bool GetUpgradeProperty(int curLv)
    {
        int maxLv = CarGlobal.GetMaxLevel(car.ID);
        bool isMax = curLv >= maxLv;
        lbLV.text = string.Format("Lv.{0}", curLv);
        lbMax.text = string.Format("/{0}", maxLv.ToString());
        if (min == null)
        {
            min = CarGlobal.LoadEnhance(car, 1, true);
        }
        if (max == null)
        {
            max = CarGlobal.LoadEnhance(car, maxLv, true);
        }
        cur = CarGlobal.LoadEnhance(car, curLv, true);
        if (!isMax)
        {
            next = CarGlobal.LoadEnhance(car, curLv + 1, true);
        }
        else
        {
            next = cur;
        }
        cost.Show((MoneyType)cur.pt, cur.price, false);
        return isMax;
    }
	/// <summary>
	/// 获取当前车辆钻石升级价格
	/// </summary>
	/// <returns>The cur car money.</returns>
	public int GetCurCarMoney()
	{
		return cur.price;
	}
    
    public UILabel lbLV, lbMax;
    public CarBasic carIntro;

    public ParticlePlayer enhancedEffect;

    Car car;
    /// <summary>
    /// Sets the car, the level and the enhance rows before OnPopIn, so a later Reflesh reads the
    /// values for this car.
    /// </summary>
    public void ShowEnhance(Car curCar, int lv)
    {
        car = curCar;
        curLv = lv;
        carIntro.Show(CarShop.commonData);
        GetUpgradeProperty(lv);
        OnPopIn();
    }

    public int GetCurCarId()
    {
        if (car != null)
        {
            return car.ID;
        }
        return -1;
    }

    public int GetCurCarImgID()
    {
        if (car != null)
        {
            return car.ImgID;
        }
        return -1;
    }


    /// <summary>
    /// Adds a row that holds min, cur and max converted to float, or updates the changes of an
    /// existing row with the same head. Nothing happens when cur equals next.
    /// </summary>
    void ShowProperty<T>(string head, T cur, T next, T min, T max, bool isPercent = false) where T : struct
    {
        string[] changes = null;
        var one = datas.Find(item => item.head == head);
        if (GetChange(cur, next, ref changes, isPercent))
        {
            if (one == null)
            {
                var data = new EnhancePresentData();
                data.head = head;
                data.changes = changes;
                data.min = Convert.ToSingle(min);
                data.cur = Convert.ToSingle(cur);
                data.max =  Convert.ToSingle(max);
                datas.Add(data);
            }
            else
            {
                one.changes = changes;
            }
        }
    }

    /// <summary>
    /// Returns false and leaves changes untouched when the two values are equal. Otherwise it fills
    /// changes with the before and after texts. Floats (type name Single) use UIGlobal.ToPercent
    /// when isPercent is set; all other values use ToString, so isPercent affects only floats. For
    /// example, 120 and 125 give ["120", "125"].
    /// </summary>
    bool GetChange<T>(T before, T after, ref string[] changes, bool isPercent = false) where T : struct
    {
        if (before.Equals(after))
        {
            return false;
        }
        else
        {
            string type = typeof(T).Name;
            T[] properties = new T[] { before, after };
            changes = new string[properties.Length];
            bool isFloat = type == "Single";
            for (int i = 0; i < changes.Length; i++)
            {
                if (isFloat)
                {
                    float value = Convert.ToSingle(properties[i]);
                    if (isPercent)
                    {
                        changes[i] = UIGlobal.ToPercent(value);
                    }
                    else
                    {
                        changes[i] = value.ToString();
                    }
                }
                else
                {
                    changes[i] = properties[i].ToString();
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Clearing min and max makes the next GetUpgradeProperty load them again, so the next car
    /// shown does not reuse this car's limits.
    /// </summary>
    void OnDisable()
    {
        index = 0;
        max = null;
        min = null;
        Tutorial.instance.Leave(this);
        EventManager.TriggerEvent(EventKey.RefleshMiniBoard, false);
    }


}

/// <summary>
/// A header and body text pair, built by PeiJianPromote's bonus list and shown by
/// PairPropertyPresent.
/// </summary>
public class ShuXing
{
    public string head;
    public string body;
}

/// <summary>
/// Lays cells out in a fixed number of columns over a widget area. The constructor moves the
/// widget's position to the area's top-left corner, based on its pivot.
/// </summary>
[Obsolete]
public class AreaGrid
{
    int column;
    int height;
    int gap;
    Vector3 start;
    public AreaGrid(UIWidget area, UIWidget cell, int column = 3, int padding = 10)
    {
        int areaWidth = area.width;
        int areaHeight = area.height;
        gap = areaWidth / column;
        this.column = column;
        height = cell.height + padding;
        var pivot = area.pivot;
        var trans = area.transform;
        start = trans.localPosition;
        // Pivots that are not listed, such as TopLeft, Top and Bottom, leave start at the widget's
        // position. The halves use integer division.
        switch (pivot)
        {
            case UIWidget.Pivot.Left:
                start.y += areaHeight / 2;
                break;
            case UIWidget.Pivot.BottomLeft:
                start.y += areaHeight;
                break;
            case UIWidget.Pivot.Center:
                start.x -= areaWidth / 2;
                start.y += areaHeight / 2;
                break;
            case UIWidget.Pivot.Right:
                start.x -= areaWidth;
                start.y += areaHeight / 2;
                break;
            case UIWidget.Pivot.BottomRight:
                start.x -= areaWidth;
                start.y += areaHeight;
                break;
            case UIWidget.Pivot.TopRight:
                start.x -= areaWidth;
                break;
        }
    }

    /// <summary>
    /// Row is index / column and column is index % column. With 3 columns, a 300-wide area (gap
    /// 100) and index 4, the offset is (100, height, 0).
    /// </summary>
    public Vector3 GetPos(int index)
    {
        int a = index / column;
        int b = index % column;
        return start + new Vector3(b * gap, a * height, 0);
    }
}
