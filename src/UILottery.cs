/*
 * Lottery screen controller. OnLoad builds the LotteryManager and wires both buttons. beginDraw
 * records the draw kind and locks the other button and leaving the screen. The single draw shows
 * results when its effect finishes, and the ten draw shows them after a timer. Results gather in
 * one list that is passed to the result popup and then cleared, and closing the popup re-enables
 * the buttons. A daily draw allowance is kept in PlayerPrefs.
 */
using UnityEngine;
using System;

public class UILottery:UIBase
{
    public LotteryBtnOnce btnOnce;
    public LotteryBtn10 btnTen;
    LotteryKind kind;
	public LotteryEffect effect;
    public Lottery10Effect effect10;
	
	public LotteryManager manager;
	LotteryResult uiResult;
	BetterList<PBonus> results;

    /// <summary>
    /// Draws left today; loaded or reset to 20 on enable and saved on disable.
    /// </summary>
    private int m_RemianLotteryCount = 20;

    public override void OnLoad ()
    {
        base.OnLoad ();

		
		effect.finished += ShowResult;
		
		manager = new LotteryManager();
        

		//获得最小时间
		float time = effect.chestShakeTime + effect.burstInDuration + 2;
		print("抽奖一次最少的时间: " + time);

		btnOnce.Init(manager.fee1);
		btnOnce.drawTime = time;
		btnOnce.clicked += OnDrawOnce;
		btnOnce.beginDraw += BeginDraw;		

		btnTen.Init(manager.fee10);
		btnTen.draw += OnDraw10;
		btnTen.beginDraw += BeginDraw;

		results = new BetterList<PBonus>();
    }

    void BeginDraw(LotteryBtnBase btn)
    {
        kind = btn.kind;

        if(kind == LotteryKind.One)
        {
            btnTen.btn.isEnabled = false;
        }
        else
        {
            btnOnce.btn.isEnabled = false;
        }

        CanLeave(false);
    }

    void CanLeave(bool value)
    {
        UIFocus.instance.On(UIManager.GetUI<UITop>(),value);
    }

	void OnDraw10()
	{
		//次数增加
		int count = 10;

        ChouContinuous(count);

        effect10.Play(btnTen.drawTime);

        // Results show after the same delay the ten-draw effect plays for.
        vp_Timer.In(btnTen.drawTime, ShowResult);

        //任务添加
        TaskDispose.UpgradeLotterys(10);
	}

	void OnDrawOnce(LotteryBtnOnce.BtnStatus status)
	{
		if(status == LotteryBtnOnce.BtnStatus.Normal)
		{
			int times = Save.GetLotterySaveData().times;
			PBonus result;
			// GetPresents returns the shown items with the prize among them; ShowResult later runs
			// through effect.finished.
			BetterList<PBonus> bonuses = manager.GetPresents(out result);
			
			effect.Play(bonuses,result);
            results.Add(result);
            
            TaskDispose.UpgradeLotterys(1);
		}
		else
		{
			//快速结束
			effect.StopNow();
		}
	}

	/// <summary>
	/// Conditional: calls to this method are removed unless UNITY_EDITOR is defined.
	/// </summary>
	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	void PrintBonus(PBonus bonus)
	{
		if(bonus == null)
		{
			Debug.LogError("没有获得合适的奖励");
			return;
		}

		Prop prop = CsvTable<Prop>.GetRow(bonus.id);
		string name = prop.Name;

		string message = "抽奖的结果是: {0}*{1}";
		Debug.Log(string.Format(message, name, bonus.count));
	}

	void ShowResult()
	{
		// The closed handler is attached only on first use, so later draws do not add it again.
		if(uiResult == null)
		{
			uiResult = UIManager.GetUI<LotteryResult>();
		
			uiResult.closed += ()=> {
				btnOnce.ResetDraw();
				btnTen.ResetDraw();

				// Only the single-draw effect needs resetting after the popup closes.
				if(kind == LotteryKind.One)
				{
					effect.Reset();
				}

                

                CanLeave(true);
			};
		}

		uiResult.Show(results);
        // Show has already copied each prize into its cell, so the list is emptied for the next
        // draw.
        results.Clear();
	}

	public void ChouContinuous(int count)
	{
		for(int i = 0; i < count; i ++)
		{
			// Each call picks independently and records one draw; an entry is null if no pool
			// matched.
			PBonus result = manager.GetResultDirect();
					
			results.Add(result);
		}
	}

    void OnEnable()
    {
        btnOnce.SetFree(false);
        Tutorial.instance.Enter(this);
        InitRemianLotteryCount();
        
    }

    void InitRemianLotteryCount()
    {
        DateTime curDateTime = DateTime.Now;
        string lotteryDateTime = PlayerPrefs.GetString("curDateTime");
        bool isDayover = false;
        if (string.IsNullOrEmpty(lotteryDateTime))
        {
            isDayover = true;
        }
        else
        {
            // The stored value is a short date string, so it parses to midnight of that day, and
            // Days is above 0 from the next calendar day on. Example: stored today and now 23:00
            // gives 0 days and keeps the count; tomorrow 00:30 gives 1 day and resets to 20.
            DateTime d1 = Convert.ToDateTime(curDateTime);
            DateTime d2 = Convert.ToDateTime(lotteryDateTime);
            isDayover = (d1 - d2).Days > 0;
        }
        if (!isDayover)
        {
            // GetInt returns 0 when no count was saved.
            m_RemianLotteryCount = PlayerPrefs.GetInt("RemianLotteryCount");
        }
        else
        {
            m_RemianLotteryCount = 20;
            PlayerPrefs.SetString("curDateTime", DateTime.Now.ToShortDateString());
            PlayerPrefs.SetInt("RemianLotteryCount", m_RemianLotteryCount);
            PlayerPrefs.Save();
        }
        
    }

    void SaveRemianLotteryCount()
    {
        PlayerPrefs.SetInt("RemianLotteryCount", m_RemianLotteryCount);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Example: with 7 left, asking for 10 shows the ten-draw notice, returns false and keeps 7;
    /// asking for 1 leaves 6. The new count reaches PlayerPrefs only on disable.
    /// </summary>
    public bool CalcRemianLotteryCount(int minusCount)
    {
        if (m_RemianLotteryCount < minusCount)
        {
            if (minusCount == 10)
                UINotify.Show(string.Format("您的剩余抽奖数为{0}，不满足10连抽", m_RemianLotteryCount));
            else
                UINotify.Show(string.Format("您的剩余抽奖数为{0}，不满足抽奖", m_RemianLotteryCount));
            return false;
        }
        else
        {
            m_RemianLotteryCount -= minusCount;
            return true;
        }
    }

    void OnDisable()
    {
        UIGlobal.Destroy<LotteryResult>();
        Tutorial.instance.Leave(this);
        SaveRemianLotteryCount();
    }
}
