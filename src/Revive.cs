using UnityEngine;

/// <summary>
/// A revive option read from a ReviveGroup row: its price, added time, buff and heal.
/// </summary>
public class Revive
{
    public Revive(ReviveGroup pReviveGroup)
    {
        price = pReviveGroup.Price;
        addTime = pReviveGroup.AddTime;
        buffId = pReviveGroup.BuffId;
        hp = pReviveGroup.HP;
        des = ToolDispose.GetLangMsg(pReviveGroup.Des.ToString());
        pt = pReviveGroup.PT;
    }

    /// <summary>
    /// 花费
    /// </summary>
    public int price { get; private set;}

    /// <summary>
    /// 追加时间
    /// </summary>
    public float addTime { get; private set;}

    /// <summary>
    /// 增加BuffId
    /// </summary>
    public int buffId { get; private set; }

    /// <summary>
    /// 100增加100的血量
    /// </summary>
    public float hp { get; private set; }

    /// <summary>
    /// 描述
    /// </summary>
    public string des { get; private set; }

    /// <summary>
    /// 复活类型（广告(不扣钱)或者复活）
    /// </summary>
    public int pt { get; private set; }

    public string GetDes(float pNeedValue)
    {
        Buff pBuff = CsvTable<Buff>.GetRow(buffId);
        if(pBuff == null && buffId != 0)
        {
            Debug.LogError("can not find buff id " + buffId);
        }
        string pBuffDes = pBuff == null ? string.Empty : pBuff.BuffName;

        // Fills {x1} with the amount still needed and {x2} with the added seconds followed by the
        // buff name.
        string pTimeDes = addTime > 0 ? addTime.ToString() + "秒+" : string.Empty;
        pTimeDes += pBuffDes;
        string pDes = des.Replace("{x1}", pNeedValue.ToString());
        pDes = pDes.Replace("{x2}", pTimeDes);
        return pDes;
    }

    /// <summary>
    /// 执行复活
    /// </summary>
    public void DoRevive()
    {
        //加时间
        if (addTime > 0)
        {
            // Elimination races store this value when the event is raised.
            EventManager.TriggerEvent(EventKey.GKAddTime, false, addTime);
        }
        PlayerObject pPlayer = PlayerManager.GetPlayer();
        //给Buff
        BuffManager.Instnace.UseBuff(buffId, 0);
        //补血
        if (hp > 0 && pPlayer != null)
        {
            // A negative HP counts as 0, so the heal is measured from empty.
            int curHp = pPlayer.HP;
            if (curHp < 0) {
                curHp = 0;
            }
            // hp is a fraction of MaxHP, with 1 meaning full. The amount is capped at the missing
            // HP: MaxHP 200, hp 0.5, current HP 50 gives min(150, 100), which is 100.
            int addHp = (int)(pPlayer.MaxHP * hp);
            int diffHp = pPlayer.MaxHP - curHp;
            addHp = (diffHp < addHp) ? diffHp : addHp;
            pPlayer.HP += addHp;

            // The heal is shown as negative damage.
            UIManager.GetUI<UIGame>().damage = -addHp;
            if (pPlayer.KillFxLoader != null)
            {
                pPlayer.KillFxLoader.DestroyFx();
            }
            ShootManager.Instance.ContinuePlayerShoot(Save.GetWeaponSaveData().CurrentId);
        }
    }
}
