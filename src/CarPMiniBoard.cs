/*
 * Shows five stat bars and the combat score for the car selected in CarSwitch. On first enable it
 * reads max stats from config, spawns Count property grids through FrameInstantiate and refreshes
 * once they exist. The RefleshMiniBoard event refreshes it after that.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CarPMiniBoard : MonoBehaviour
{
    private const int Count = 5;
    public UIGrid layout;
    public GameObject propertyPrefab;
    public UILabel lbZhanLi;

    /// <summary>
    /// Grids in spawn order, paired by index with datas.
    /// </summary>
    private BetterList<PropertyGridBase> properties;
    private List<ProgressPresentData> datas;
    CarSave save;
    public FrameInstantiate instantiate;

    private void OnEnable()
    {
        if (!isCached)
        {
            isCached = true;
            datas = new List<ProgressPresentData>();
            properties = new BetterList<PropertyGridBase>();
            constantMax = JsonManager.StringToObject<CarProperty>(Config.CarMaxPs);
            instantiate.onFinished += () =>
            {
                isLoaded = true;
                Reflesh();
            };
            save = Save.GetCarData();
            instantiate.Preload(Count, OnInstantiate);
            //直接从该界面跳到强化时候
            EventManager.RegisterEvent(EventKey.RefleshMiniBoard, Reflesh);
        }
    }

    void OnInstantiate()
    {
        var grid = NGUITools.AddChild(layout.gameObject, propertyPrefab);
        var p = grid.GetComponent<PropertyGridBase>();
        properties.Add(p);
        layout.Reposition();
    }
    private CarPropertyBoard detailBoard;
    private int carID;
    private CarProperty constantMax;
    private CarEnhanceProperty cur;
    private bool isLoaded;
    private bool isCached;
    /// <summary>
    /// Ignored until the grids are loaded. A car that is not bought is shown at level 1. The Show
    /// calls build datas in call order and grid i displays datas[i], so Count must equal the number
    /// of Show calls, which is five.
    /// </summary>
    public void Reflesh(params object[] args)
    {
        if (!isLoaded) return;
        carID = CarSwitch.instance.curCarID;
        var own = save.FindOwn(carID);
        int lv = (own.status ? 1 : 0) == (int)CarPosition.NotBuy ? 1 : own.lv;
        cur = CarGlobal.LoadEnhance(carID, lv);
        int max = CarGlobal.GetMaxLevel(carID);
        Show<int>("最高速：", cur.ms, constantMax.ms);
        Show<int>("加速度：", cur.acc, constantMax.acc);
        Show<int>("燃油值：", cur.oil, constantMax.oil);
        Show<int>("氮气值：", cur.danqi, constantMax.danqi);
        Show<int>("护 甲：", cur.hp, constantMax.hp);
        for (int i = 0; i < properties.size; i++)
        {
            properties[i].Reflesh(datas[i]);
        }
        lbZhanLi.text = CarGlobal.GetZhanLi(carID, lv).ToString();
    }

    /// <summary>
    /// Finds the entry by its head label and creates it on first use, so later refreshes update the
    /// same entries in place; values are converted to float.
    /// </summary>
    void Show<T>(string head, T cur, T max, bool isPercent = false) where T : struct
    {
        ProgressPresentData find = datas.Find(one => one.head == head);
        if (find == null)
        {
            ProgressPresentData add = new ProgressPresentData();
            add.head = head;
            datas.Add(add);
            find = add;
        }
        find.cur = Convert.ToSingle(cur);
        find.max = Convert.ToSingle(max);
    }

    /// <summary>
    /// 点击详情
    /// </summary>
    public void OnShowDetailBoard()
    {
        // Passes the car id and stats from the last refresh.
        if (detailBoard == null)
        {
            detailBoard = UIManager.GetUI<CarPropertyBoard>();
        }
        detailBoard.Load(carID, cur);
    }
}
