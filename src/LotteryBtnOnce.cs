/*
 * Single-draw button that works as a two-press state machine. The first press pays, or spends a
 * free draw through a server request, and starts the draw. The second press, or an automatic
 * timer, stops it. Status moves None, Normal, Draw and back to None. The start and stop steps each
 * raise clicked with the status at that moment and cancel any pending auto-stop. The button is
 * disabled after each step and re-enabled by a timer or by ResetDraw.
 */
using UnityEngine;
using System.Collections;
using System;


[Serializable]
public class LotteryBtnOnce: LotteryBtnBase
{
    public enum BtnStatus
    {
        None,
        Normal,
        Draw,
    }

    [HideInInspector]
    bool isFree;
    public UILabel lbBtnTxt;
    string normal;
    /// <summary>
    /// Pending auto-stop coroutine; null when none is running.
    /// </summary>
    Task task;
    
    public GameObject freeGroup;
    GameObject costGroup;

    BtnStatus status;
	public Action<BtnStatus> clicked;
	[HideInInspector]
	public float drawTime = 1f;
	public float autoDrawTime = 5;

    public override void Init (Fee fee)
	{
		base.Init (fee);
		// Keeps the label text set in the editor so ResetDraw can restore it after the stop label.
		normal = lbBtnTxt.text;
		kind = LotteryKind.One;
        // SetFree uses this object, so SetFree needs Init to have run first.
        costGroup = cost.gameObject;
	}
	
	protected override void OnDraw ()
	{
        bool canCost = true;

        if(status == BtnStatus.None)
        {
            if (!UIManager.GetUI<UILottery>().CalcRemianLotteryCount(1))
                return;

            if(!isFree)
            {
    			Save.GetPackData().Cost(cost.type, cost.count, out canCost,true);

                if(canCost)
                {
                    status = BtnStatus.Normal;

                    //计数
                    Main.LostCurrentAndCoin("抽奖" , cost.type , cost.count);
                    Main.SetConsumeTimes("抽奖");
                }
            }
            else
            {
                // Free path: asks the server to store the count minus one. The draw itself
                // continues in the callback, so this press returns with status still None.
                RewardGetResponce responce = LoginRewardGlobal.instance.loginReward;
                int count = responce.lottery;
                count--;

                LoginRewardGlobal.instance.PostLotteryCount(count,Post_Lottery_call_back);

                return;
            }
        }

        // Reached with status None only when payment failed; nothing changes and the press is
        // ignored.
        if(!canCost)
        {
            return;
        }
        
        switch(status)
        {
            case BtnStatus.Normal:
				Clicked();
                
                if(beginDraw != null)
                {
                    beginDraw(this);
                }

                btn.isEnabled = false;
                lbBtnTxt.text = "停止";
                // The stop press is unlocked only after drawTime, the minimum draw length that
                // UILottery sets.
                vp_Timer.In(drawTime, Enable);
                status = BtnStatus.Draw;
				BeginAutoDraw();
            break;
            case BtnStatus.Draw:
				Clicked();
                btn.isEnabled = false;
                status = BtnStatus.None;
            break;
        }
	}

    /// <summary>
    /// On success the local free count drops by one, and free mode turns off once the count reaches
    /// zero. OnDraw is then re-entered with status Normal, so it skips the daily-count and payment
    /// checks and starts the draw.
    /// </summary>
    void Post_Lottery_call_back(httpReponceCode code, string obj)
    {
        if(code == httpReponceCode.success)
        {
            RewardGetResponce responce = LoginRewardGlobal.instance.loginReward;
            responce.lottery--;
            if(responce.lottery <= 0)
            {
                SetFree(false);
            }

            status = BtnStatus.Normal;
            OnDraw();
        }
        else
        {
            UIDialog dialog = UIManager.GetUI<UIDialog>();
            dialog.Show("确定", string.Empty, "免费抽奖失败，请保证网络顺畅！", null, null);
        }
    }
	
	void Clicked()
	{
		if(clicked != null)
			clicked(status);

		if(task !=null)
		{
			task.Stop();
			task = null;
		}
	}

    void Enable()
    {
        btn.isEnabled = true;
    }

    public override void ResetDraw()
    {
        base.ResetDraw();
        lbBtnTxt.text = normal;
    }

	public void BeginAutoDraw()
	{
		// Example: autoDrawTime 5 and drawTime 3 give an automatic stop 8 seconds after the draw
		// starts, unless a press stops it earlier.
		task = new Task(AutoDrawing(autoDrawTime + drawTime));
	}

	IEnumerator AutoDrawing(float duration)
	{
		yield return new WaitForSeconds(duration);
		if( status == BtnStatus.Draw) 
		{
			OnDraw();
		}
	}

    public void SetFree(bool value)
    {
        isFree = value;
        costGroup.SetActive(!value);
        freeGroup.SetActive(value);
    }
}
