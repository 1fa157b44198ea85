/*
 * Mission HUD goal that listens for stage progress and time-extension events between OnLoad and
 * OnHide. OnLoad picks which labels show for the stage type, fills the counts and distance, and
 * starts the timer in the mode GetTimerType picks. Progress updates are read per stage type. Time
 * stages flash the label red in the last ten seconds, and each extension adds to the timer and
 * plays the extra-time effect.
 */
using Holoville.HOTween;
using UnityEngine;

public class MissionGoal : RaceGoalBase
{
    public UILabel goalLabel;
    public UILabel extraLabel;
    public ExtendEffect etEffect;
	public GameObject m_NPCHead;
	public UILabel m_LBDistance;
	public UISprite m_SPHead;

    Tweener warning;
    Color normalColor;

    GKType raceType;

	bool isCached;
	
	bool isLoaded;

    void Awake()
    {
        // Captured once so the label can be restored after the red warning tween.
        normalColor = curLabel.color;
    }

    public override void OnLoad(string title,GKObject gk)
    {
        base.OnLoad(title,gk);
        EventManager.RegisterEvent(EventKey.GKProgress,UpdateProgress);
        EventManager.RegisterEvent(EventKey.GKAddTime,ExtendTime);

        raceType = gk.gkType;
        SetLayout(raceType);

        curLabel.text = "0";
        goalLabel.text = "/" + gk.targetCount;
		m_LBDistance.text = string.Format("{0}",gk.targetDistance);

        RaceTimeType timer = GetTimerType(raceType);
        timing.Load(timer,gk.GameTime);
		
		if (raceType != GKType.chase)
		{
			m_NPCHead.SetActive(false);
		}
		else
		{
			m_NPCHead.SetActive(true);
		}
		
		// Whatever the branch above chose, the head ends up hidden.
		m_NPCHead.SetActive(false);

		isLoaded = true;
    }

    void UpdateProgress(params object[] pArgs)
    {
		// Events arriving before OnLoad or after OnHide are dropped.
		if (!isLoaded)
		{
			return;
		}
        switch (raceType)
        {
            case GKType.time:
                // Time stages send the seconds as a boxed int; any other boxed type makes this
                // cast throw.
                int timer = (int)pArgs[0];
                curLabel.text = timer.ToString();
                CheckWarn(timer);
                return;
            case GKType.WeedOut:
                // Expects current and total values; a total of zero or less keeps the previous
                // goal text.
                if (pArgs.Length >= 2)
                {
                    curLabel.text = pArgs[0].ToString();
                    int total = System.Convert.ToInt32(pArgs[1]);
                    if (total > 0)
                    {
                        goalLabel.text = string.Format("/{0}",total);
                    }
                }
                return;
			case GKType.chase:
				if (pArgs.Length >= 2)
				{
					int distance = System.Convert.ToInt32(pArgs[1]);
					// A positive distance shows the first message in red; otherwise the second
					// message shows the negated value, so -30 is displayed as 30.
					if(distance > 0)
					{
						m_LBDistance.text = string.Format("您落后{0}米",distance);
						m_LBDistance.color = new Color(255,0,0);
					}
					else if(distance <= 0)
					{
						m_LBDistance.text = string.Format("您领先{0}米",-distance);
						m_LBDistance.color = new Color(255,255,255);
					}
				}
                curLabel.text = pArgs[0].ToString();
				return;
            default:
                curLabel.text = pArgs[0].ToString();
                return;
        }

    }

    void CheckWarn(float leftsecs)
    {
        // At 10 seconds or fewer the label yo-yos to red every half second, reusing one tween;
        // above that the tween is paused and the colour restored.
        bool warn = leftsecs <= 10;
        if (warn)
        {
            if (warning == null)
            {
                warning = HOTween.To(curLabel, 0.5f, new TweenParms().Prop("color", Color.red)
                    .Loops(-1, LoopType.Yoyo).Ease(EaseType.EaseInOutSine));                
            }
            else if(warning.isPaused)
            {
                warning.Restart();
            }
        }
        else if(warning != null)
        {
            warning.Pause();
            curLabel.color = normalColor;
        }
    }

    void SetLayout(GKType raceType)
    {
        this.raceType = raceType;
        var cur = curLabel.gameObject;
        var goal = goalLabel.gameObject;

        // Time stages show only the current value, SPTime and DestoryBoss hide both labels, and
        // the rest show both.
        switch (raceType)
        {
            case GKType.time:
                goal.SetActive(false);
                cur.SetActive(true);
                break;
            case GKType.SPTime:
			case GKType.DestoryBoss:
                cur.SetActive(false);
                goal.SetActive(false);
                break;
            default:
                cur.SetActive(true);
                goal.SetActive(true);
                break;
        }
    }

    //延长计时

    public void ExtendTime(params object[] pArgs)
    {
		// pArgs[0] must be a boxed float, or the cast throws.
		float time = (float) pArgs[0];
        timing.Extend(time);
        PlayExtraTimeEffect(time);
    }

	void PlayExtraTimeEffect(float extendSecs)
    {
        extraLabel.text = string.Format("+{0}s",extendSecs.ToString());
        etEffect.Play();
    }

    public override void OnHide()
    {
        // The tween is killed and nulled so the next stage builds a fresh one.
        if (warning != null)
        {
            curLabel.color = normalColor;
            warning.Kill();
            warning = null;
        }
		isLoaded = false;
        etEffect.Hide();
        timing.Hide();
        EventManager.RemoveEvent(EventKey.GKProgress, UpdateProgress);
        EventManager.RemoveEvent(EventKey.GKAddTime,ExtendTime);
    }

    /// <summary>
    /// The listed types use Timer; any other type falls back to CountDown.
    /// </summary>
    public static RaceTimeType GetTimerType(GKType type)
    {
        switch (type)
        {
            case GKType.chase:
            case GKType.time:
            case GKType.elude:
            case GKType.Qualifying:
            case GKType.LessHP:
            case GKType.BeHitNum:
            case GKType.SPTime:
            case GKType.Race:
            case GKType.WeedOut:
			case GKType.DestoryBoss:
                return RaceTimeType.Timer;
            default:
                return RaceTimeType.CountDown;
        }
    }
}
