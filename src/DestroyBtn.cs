/*
 * Drives the destroy skill through three states. In Accumulate, special kills fill a LifeBar;
 * reaching the goal moves to Full, and using the skill fires a weapon and moves to CD while the
 * bar drains over rule.cd. When tweenBar raises died, BeginAccumulate resets the count and the bar
 * speed for the next round. Kill counts arrive through the SpecialKill event, which is registered
 * on enable and removed on disable. A paid fill is offered while the bar is still accumulating.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// 主界面摧毁btn
/// </summary>
public class DestroyBtn : BarBuffBtn
{
    public class CuiHuiRule : FillBuffRule
    {
        /// <summary>
        /// 目标
        /// </summary>
        public int goal;
        /// <summary>
        /// cd
        /// </summary>
        public float cd;
    }

    public LifeBar tweenBar;

    private CuiHuiRule rule;

    /// <summary>
    /// 累积时间
    /// </summary>
    public float accumulateDuration = 1;

    /// <summary>
    /// 已经摧毁的数量
    /// </summary>
    private int destroyed;

    public AnchorPrefabLoader[] loaders;

    private GameObject useable;

    public enum BtnState
    {
        /// <summary>
        /// 累积摧毁值
        /// </summary>
        Accumulate,
        /// <summary>
        /// 可用
        /// </summary>
        Full,
        /// <summary>
        /// 冷却
        /// </summary>
        CD,
    }

    private BtnState state;

    protected override void OnEnable()
    {
        base.OnEnable();
        btn.isEnabled = true;
        BeginAccumulate();
        
        // The rule is parsed and died is subscribed only once, so re-enabling never adds a second
        // handler.
        if (rule == null)
        {
            rule = JsonManager.StringToObject<CuiHuiRule>(Config.CuiHuiRule);
            tweenBar.ease = EaseType.EaseInOutSine;
            tweenBar.died += BeginAccumulate;
        }

        tweenBar.Begin(rule.goal, 0);

        useable = loaders[0].LoadInstance();
        EventManager.RegisterEvent(EventKey.SpecialKill, Destroy, false);
        buffName = "摧毁";
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        EventManager.RemoveEvent(EventKey.SpecialKill, Destroy);
        if (useable != null)
        {
            // A GameObject does not convert to object[], so this calls the engine's Destroy, not
            // the event handler of the same name.
            Destroy(useable);
        }
        
    }

    /// <summary>
    /// 监听这个事件的回调
    /// </summary>
    /// <param name="args"></param>
    public void Destroy(object[] args)
    {
        if (state == BtnState.Accumulate)
        {
            // Example with goal 20: kills of 8, 7 and 6 add up to 21, which reaches Full; kills
            // made in Full or CD are not counted.
            int count = (int)args[0];
            destroyed += count;
            tweenBar.TakeDamage(-count);
            if (destroyed >= rule.goal)
            {
                Full();
            }
        }
    }

    /// <summary>
    /// 催毁条充满
    /// </summary>
    private void Full()
    {
        state = BtnState.Full;
        useable.SetActive(true);
    }

    protected override void UseBuff()
    {
        // In the CD state neither branch runs, so presses are ignored until the bar empties.
        if (state == BtnState.Full)
        {
            state = BtnState.CD;
            useable.SetActive(false);
            ShootManager.Instance.UseWeapon(3005, 1);
            tweenBar.fullTime = rule.cd;
            tweenBar.TakeDamage(rule.goal);
        }
        else if (state == BtnState.Accumulate)
        {
            PayForFill(rule.fee);
        }
    }

    private void BeginAccumulate()
    {
        state = BtnState.Accumulate;
        destroyed = 0;
        tweenBar.fullTime = accumulateDuration;
    }

    protected override void PurchaseCallback(bool isSuccess, object[] paras)
    {
        base.PurchaseCallback(isSuccess, paras);
        if (isSuccess)
        {
            Full();
            // A negative amount fills the bar, here by the whole goal.
            tweenBar.TakeDamage(-rule.goal);
        }
    }
}
