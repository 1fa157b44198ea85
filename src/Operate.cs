/*
 * Holds one control layout's buttons and skill widgets, and turns their presses into the OnDrift
 * and OnDanQi callbacks that OperateManager binds after OnLoad. OnLoad wraps each child found for
 * Drift or DanQi in an OperateBtn and listens for the Special event until the object is destroyed.
 * Each enable builds the skill button through creator and records the buff buttons' enabled states
 * for BanBuff to restore. It also picks the nitrogen or destroy button by game mode; disable turns
 * both off.
 */
using System;
using UnityEngine;

/// <summary>
/// 在不同的游戏方式下，会有不同的的操作界面，需要写不同的代码进行模块化
/// 需要进行帧操作的模块继承操作类
/// 注意Load函数的实现
/// </summary>
public class Operate : MonoBehaviour
{
    /// <summary>
    /// 按钮认为按下的含蓄时间
    /// </summary>
    public const float StartupTime = 0.5f;

    public OperateStyle move;

    public Action<bool> OnDrift, OnDanQi;

    public BuffBtnCreator creator;

    /// <summary>
    /// 设置技能btn
    /// </summary>
    public BuffBtnBase tech;

    public DestroyBtn btnDestroy;

    public DanQiBtn btnDanQi;

    /// <summary>
    /// 使用技能时的回调
    /// </summary>
    public Action useTech;

    /// <summary>
    /// 在Load一个Operate的时候，需要获取这些并进行相应的初始化
    /// </summary>
    public UIButton[] buffBtns;
    private bool[] buffOriginStates;

    public void OnLoad()
    {
        Transform parent = transform;
        var drift = new System.Collections.Generic.List<OperateBtn>();
        var danqi = new System.Collections.Generic.List<OperateBtn>();
        // The lambdas call OnDrift and OnDanQi only when a press arrives, so those delegates must
        // be set before the first press.
        Begin("Drift", parent, ref drift);
        Begin("DanQi", parent, ref danqi);

        foreach (var btn in drift)
        {
            btn.framePress += value =>
                {
                    OnDrift(value);
                };
        }

        foreach (var btn in danqi)
        {
            btn.framePress += value =>
                {
                    OnDanQi(value);
                };
        }
        
        EventManager.RegisterEvent(EventKey.Special, EnterSpecial);
    }

    /// <summary>
    /// 进入或者离开特殊阶段
    /// </summary>
    /// <param name="args"></param>
    private void EnterSpecial(object[] args)
    {
        SpecialEventType type = (SpecialEventType)((int)args[0]);
        bool isEnter = (bool)args[1];
        
        
        // Coin specials hide the skill button while inside them; any other special swaps nitrogen
        // for destroy on entry and swaps back on exit.
        bool iscoin = type == SpecialEventType.Coin;
        if (iscoin)
        {
            creator.btn.gameObject.SetActive(!isEnter);
        }
        else
        {
            btnDanQi.enabled = !isEnter;
            btnDestroy.enabled = isEnter;
        }
    }

    /// <summary>
    /// 竞技场中获取道具
    /// </summary>
    /// <param name="pArgs"></param>
    private void GetPropInJinJi(object[] pArgs)
    {
        var id = (int)pArgs[0];
        var prop = CsvTable<Prop>.GetRow(id);
        int eff;
        // A value that fails to parse leaves eff at 0, so it and any non-positive value become -1,
        // which PickBuffBtn treats as a missile.
        int.TryParse(prop.Value, out eff);
        if(eff <= 0)
        {
            eff = -1;
        }
        var img = CsvTable<Img>.GetRow(prop.ImgID);
        tech.Show(img.Name, eff);
    }

    /// <summary>
    /// 加载操作界面的操作笔记
    /// </summary>
    /// <param name="sign"></param>
    /// <param name="parent"></param>
    /// <param name="save"></param>
    private void Begin(string sign, Transform parent, ref System.Collections.Generic.List<OperateBtn> save)
    {
        if (save == null)
        {
            save = new System.Collections.Generic.List<OperateBtn>(2);
        }
        // The list is cleared even when the caller passes one that is already filled.
        save.Clear();
        var child = new System.Collections.Generic.List<Transform>(2);
        parent.GetFuzzyChilds(sign, ref child);
        foreach (var item in child)
        {
            var opBtn = new OperateBtn(item.gameObject);
            save.Add(opBtn);
        }
    }

    public void BanBuff(bool value)
    {
        if (!value)
        {
            // Each button is restored to the state recorded in OnEnable, which comes from its
            // isEnabled flag.
            for (int i = 0; i < buffBtns.Length; i++)
            {
                buffBtns[i].gameObject.SetActive(buffOriginStates[i]);
            }

        }
        else
        {
            for (int i = 0; i < buffBtns.Length; i++)
            {
                buffBtns[i].gameObject.SetActive(!value);
            }
        }

    }

    void OnEnable()
    {
        // A new skill button is created on every enable, and its OnDisable is called when this
        // component is disabled.
        tech = creator.Create();

        btnDanQi.enabled = true;

        if (buffOriginStates == null)
        {
            buffOriginStates = new bool[buffBtns.Length];
        }
        for (int i = 0; i < buffOriginStates.Length; i++)
        {
            buffOriginStates[i] = buffBtns[i].isEnabled;
        }

        switch (UIGame.gt)
        {
            case GameType.JinJi:
                EventManager.RegisterEvent(EventKey.PropInJinJi, GetPropInJinJi);
                break;
            case GameType.Normal:
                // In Normal mode, battle levels use the destroy button and all other levels use
                // nitrogen.
                bool isBattle = RaceLevel.Need.isBattle;
                btnDanQi.enabled = !isBattle;
                btnDestroy.enabled = isBattle;

                
                break;
        }
    }

    void OnDisable()
    {
        btnDanQi.enabled = false;
        btnDestroy.enabled = false;
        tech.OnDisable();
        EventManager.RemoveEvent(EventKey.PropInJinJi, GetPropInJinJi);
    }

    void OnDestroy()
    {
        EventManager.RemoveEvent(EventKey.Special, EnterSpecial);
    }
}
