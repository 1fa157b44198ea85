/*
 * Runs the normal-level result sequence as a small state machine that Update polls. Play hands the
 * reward to the settle chooser, whose onPresent callback switches to Logo. Logo shows the mask and
 * the pass or fail animation, and after that animation's total duration it pops in the settle
 * panel. One second later the panel's buttons become usable. Finish moves to SettlementEnd, which
 * hides the mask, cancels the pending end timer and resets MPControl. A pending jump tutorial
 * takes the place of the button step.
 */
using UnityEngine;

public class NormalResultPresent : ResultPresentBase
{
	public PassPresent passPresent;
	public MissionSettleChoose result;
    public JumpTutorial tutorial;
	public GameObject mask;
    vp_Timer.Handle endTimer;
    ResultState state;

    void Start()
    {
        passPresent.Init();
        endTimer = new vp_Timer.Handle();        
        // Only sets the state; the next Update acts on it.
        result.onPresent += () => state = ResultState.Logo;
    }

	public override void Play (RewardInfo info)
	{
		result.Begin (info);
    }

    void BeginSettle()
    {   
		// The reward panel pops in with -1, and every other panel pops in with the default call.
		if(result.curSettle as UIGetReward)
			result.curSettle.OnPopIn (-1);
		else
			result.curSettle.OnPopIn ();

		if (result.curSettle as UISettleSuccess) {
			FxLoder fx = new FxLoder();
			fx.LoadFx(1035,result.curSettle.transform,2.0f);
		} else if (result.curSettle as UIGetReward) {
			StoryManager.GetStoryObject(6011).StartActiveStory();
		}
        // Passing endTimer lets SettlementEnd cancel EndSettle if the result closes within this
        // second.
        vp_Timer.In(1, EndSettle, endTimer);    //开始结算框动画
    }
	void EndSettle()//结算，可点击按钮
	{
        CarGlobal.instance.PopupSale();
        // A tutorial set by PlayJumpTutorial takes over instead: it continues once, is cleared,
        // and the buttons are never shown.
        if (tutorial != null)
        { 
            tutorial.Continue();
            tutorial = null;
            return;
        }

        bool cond2 = false;
        if (!cond2) {
			MPControl.instance.Begin();
		}              

		result.curSettle.SetBtnsVisible (true);
	}

	void Update () {
        UpdateState();
	}

	void UpdateState()
	{
        switch (state)
        {
            case ResultState.Logo://胜利失败标志
                OnLogoPresent();
                // This timer has no handle, so SettlementEnd cannot cancel it.
                vp_Timer.In(passPresent.totalDuration, BeginSettle);
                // The switch does not handle Waiting, so nothing happens until Finish sets
                // SettlementEnd.
                state = ResultState.Waiting;
                break; 
            case ResultState.SettlementEnd:
                mask.SetActive(false);
                if(result.curSettle!=null)
                    result.curSettle.OnPopOut();
                if (endTimer != null)
                {
                    endTimer.Cancel();
                }
                MPControl.instance.Reset();
                state = ResultState.None;
                break;
		}
	}

    void OnLogoPresent()
    {
        mask.SetActive(true);
        passPresent.Play(result.isPassed);
    }

	public override void Finish ()
    {
        state = ResultState.SettlementEnd;
        if(result.curSettle!=null)
            result.curSettle.OnPopOut();
	}

    public void PlayJumpTutorial(string uiName)
    { 
        tutorial = new JumpTutorial(uiName,this);
    }

    public class JumpTutorial
    {
        string ui;
        System.Action finish;
        public JumpTutorial(string uiName, NormalResultPresent result)
        {
            // Keeps the owner's Finish so that EndTutorial closes the result before jumping to the
            // target UI.
            finish = result.Finish;
            ui = uiName;
        }

        public void Continue()
        {
            // A null or empty name loads nothing, so the tutorial stops here.
            if (!string.IsNullOrEmpty(ui))
            {
                UIChange.instance.LoadAys(EndTutorial);
            }
        }
        void EndTutorial()
        {
            finish();
            UIChange.instance.JumpTo(ui);
            MPControl.instance.Reset();
        }
    }

    enum ResultState
    {
        None = 0,
        Logo = 1,
        Waiting = 2,
        SettlementEnd = 3,
    }
}
