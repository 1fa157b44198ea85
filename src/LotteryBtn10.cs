/*
 * Ten-draw button. A click first reserves ten draws from the daily allowance and then tries to pay
 * the cost. If payment succeeds, the button disables itself, raises beginDraw and then the
 * parameterless draw event, and records the spend. The button stays disabled until ResetDraw runs.
 */
using UnityEngine;
using System;

//抽10次
[Serializable]
public class LotteryBtn10: LotteryBtnBase
{
	public float drawTime = 2;

	event Action nm;
	/// <summary>
	/// Listeners are stored in the private delegate nm and raised with no arguments once payment
	/// succeeds.
	/// </summary>
	public event Action draw
	{
		add{
			nm += value;
		}
		remove{
			nm -= value;
		}
	}

	public override void Init (Fee fee)
	{
		base.Init (fee);
		kind = LotteryKind.Ten;
	}

	protected override void OnDraw ()
	{
		base.OnDraw ();

        if(!UIManager.GetUI<UILottery>().CalcRemianLotteryCount(10))
            return;

		bool canCost;
        Save.GetPackData().Cost(cost.type, cost.count, out canCost, true);
        if (canCost)
        {
            btn.isEnabled = false;
            
            if(beginDraw != null)
            {
                beginDraw(this);
            }

            if(nm != null)
            {
                nm();
            }

			//计数
            Main.LostCurrentAndCoin("抽奖" , cost.type , cost.count);
            Main.SetConsumeTimes("抽奖");
        }
	}
}
