/*
 * VIP banner in the store: Update sets the background sprite and intro text from VipSystem's
 * status and the player's recharge total.
 */
using System;
using UnityEngine;

[Serializable]
public class StoreVip : VipStatus
{
    public UIButton m_VIPHelp;
    public StoreVip()
    {

    }

    public override void Update()
    {
        PlayerSave data = Save.GetPlayerData();
        bool isV = VipSystem.isVipNow;
        //背景
        img.spriteName = isV ? "VIP_On" : "VIP";
        if (!isV)
        {
            // A total of 0 or less counts as a first recharge and shows the next tier's full
            // VipCost. Otherwise it shows the remainder, so VipCost 30 and rmb 12 show 18.
            bool isFirstRecharge = data.rmb <= 0;
            Vip v = VipSystem.instance.nextVip;
            if (isFirstRecharge)
            {
                intro.text = string.Format("累计充值{0}元即可成为VIP", v.VipCost);
            }
            else
            {
                float cost = v.VipCost - data.rmb;
                intro.text = string.Format("再充值{0}元即可成为VIP", cost);
            }
        }
        else
        {
            intro.text = MulLan.GetText(Config.AfterFirstExchange);
        }

        EventDelegate.Add(m_VIPHelp.onClick, ShowVIPInstruction);
    }

    public void ShowVIPInstruction()
    {
        InfoPopControl.instance.Pop(InfoPopType.VIPInstruction);
    }
}
