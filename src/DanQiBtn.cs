/*
 * Shows the nitrogen bar and its ready indicators, and applies nitrogen when the button is
 * pressed. When NitrogenMgr reports that nitrogen cannot be used, it offers a paid refill through
 * the base purchase dialog instead. While enabled, a Task runs UpdateUI at every frame end: it
 * reads the current and maximum nitrous from NitrogenMgr, sets the bar fill and switches the
 * useable and full indicator objects. The indicator objects are loaded on each enable and
 * destroyed on disable. The effect and the parsed rule are built once and kept.
 */
using UnityEngine;

/// <summary>
/// 游戏主界面 氮气
/// </summary>
public class DanQiBtn : BarBuffBtn
{
    /// <summary>
    /// True表示满了
    /// </summary>
    private bool isFull;

    /// <summary>
    /// 更新UI的task
    /// </summary>
    private Task update;

    private GameObject useable;

    private GameObject full;

    public AnchorPrefabLoader[] loaders;


    private float percent;

    /// <summary>
    /// 充氮气规则
    /// </summary>
    private FillBuffRule rule;

    #region 动画效果

    public GameObject jiDanParticle;

    public JiDanEffect effect;
    #endregion

    private bool isUpdate=true;
    protected override void UseBuff()
    {
        // Pressing while nitrogen is unusable opens the purchase dialog with the fee from
        // Config.DanQiRule instead of applying anything.
        if (!NitrogenMgr.Instance.CanUse())
        {
            PayForFill(rule.fee);
        }
        else
        {
            NitrogenMgr.Instance.Apply();
        }
    }

    /// <summary>
    /// 购买氮气处理
    /// </summary>
    /// <param name="pArgs"></param>
    private void PayForFillHandle(object[] pArgs)
    {
        PayForFill(rule.fee);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        if (effect == null)
        {
            var ui = UIManager.GetUI<UIGame>();
            var parent = ui.gameObject;
            var pos = UIGlobal.GetWidgetCenter(icon);
            float particleTime = 0.2f;
            effect = new JiDanEffect(jiDanParticle, parent, pos, particleTime);
        }

        percent = 0;
        if (rule == null)
        {
            rule = JsonManager.StringToObject<FillBuffRule>(Config.DanQiRule);
        }

        // loaders[0] supplies the partly charged indicator and loaders[1] the full one; OnDisable
        // destroys both again.
        useable = loaders[0].LoadInstance();
        full = loaders[1].LoadInstance();

        
        isUpdate = true;
        update = new Task(UpdateUI());
        buffName = "氮气";
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Destroy(useable);
        Destroy(full);
        effect.Clear();
        if (update != null)
        {
            update.Stop();
        }
        

        
    }

    /// <summary>
    /// 更新氮气量，显示UI
    /// </summary>
    /// <returns></returns>
    private System.Collections.IEnumerator UpdateUI()
    {
        while (true)
        {
            // Example: 30 of 120 nitrous gives 0.25; only a value of 1 or more counts as full.
            percent = NitrogenMgr.Instance.GetCurNitrous() / NitrogenMgr.Instance.GetMaxNitrous();
            bar.fillAmount = percent;
            isFull = bar.fillAmount >= 1;
            // Neither indicator shows while nitrogen cannot be used, whatever the fill.
            if (NitrogenMgr.Instance.CanUse())
            {
                if (isFull)
                {
                    useable.SetActive(false);
                    full.SetActive(true);
                }
                else
                {
                    full.SetActive(false);
                    useable.SetActive(true);
                }
            }
            else
            {
                useable.SetActive(false);
                full.SetActive(false);
            }
            effect.Update();
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// 氮气购买回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="paras"></param>
    protected override void PurchaseCallback(bool isSuccess, object[] paras)
    {
        // The base call resumes play and records the spend before any nitrous is added.
        base.PurchaseCallback(isSuccess, paras);
        if (isSuccess)
        {
            NitrogenMgr.Instance.AddNitrous(100000);
            // If nitrogen is already burning it is stopped and applied again, so the boost
            // restarts with the refilled tank.
            if (NitrogenMgr.Instance.GetIsNitrogen())
            {
                NitrogenMgr.Instance.StopNitrogen();
                NitrogenMgr.Instance.Apply();
            }
            percent = 1;
        }
    }
}
