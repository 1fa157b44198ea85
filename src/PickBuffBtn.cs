/*
 * Skill button for JinJi mode that holds one picked-up skill at a time. Show displays its icon and
 * arms it, and a press spends it, either firing a missile or using a buff by id.
 */
using UnityEngine;

/// <summary>
/// 从宝箱中拾取得到的次数问题的技能
/// 拥有拾取技能的开关状态
/// </summary>
public class PickBuffBtn : BuffBtnBase
{
    /// <summary>
    /// 是否拥有技能状态
    /// </summary>
    private bool isEnable;

    public PickBuffBtn(UIButton btn, UISprite icon)
        : base(btn, icon) 
    {
        icon.cachedGameObject.SetActive(false);
    }

    /// <summary>
    /// 拾取的道具显示到技能按钮上
    /// </summary>
    /// <param name="imgName"></param>
    /// <param name="buffID"></param>
    public override void Show(string imgName, int buffID)
    {
        base.Show(imgName, buffID);
        Enable(true);

    }

    private void Enable(bool value)
    {
        isEnable = value;
        icon.cachedGameObject.SetActive(value);
    }

    protected override void UseBuff()
    {
        if (isEnable)
        {
            Enable(false);
            Debug.Log("UseBuff buffID:" + buffID);
            // Ids of 0 or below, including the -1 given to a prop without a positive value, fire a
            // missile.
            if (buffID <= 0)
            {
                MissileFire.Instance.FireMissile(FireCar.Player);
            }
            else
            {
                BuffManager.Instnace.UseBuff(buffID);
            }
        }
    }

    public override void OnDisable()
    {
        base.OnDisable();
        // The icon is shown again on disable, after being hidden while the button was empty.
        icon.cachedGameObject.SetActive(true);
    }
}
