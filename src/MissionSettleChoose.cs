/*
 * Routes the end of a level to its next screen. For non-race levels, Begin skips settlement and
 * goes either to the next level or back to the chapter map. For races, it scores the cups, unlocks
 * progress and opens a success, reward or fail settlement UI through WillSettle, then raises
 * onPresent.
 */
using UnityEngine;

/// <summary>
/// 任务结算选择
/// </summary>
public class MissionSettleChoose : MonoBehaviour
{
    /// <summary>
    /// 当前结算UI
    /// </summary>
    public UISettlement curSettle { get; private set; }
    /// <summary>
    /// 是否已经通过
    /// </summary>
    public bool isPassed;
    /// <summary>
    /// 试玩弹出方法 执行缓存值
    /// </summary>
    public bool isTrialPopEnable { get { bool v = mTrialPopEnable; mTrialPopEnable = false; return v; } }
    /// <summary>
    /// Backs isTrialPopEnable, whose getter returns the value and clears it, so only the first read
    /// after it is set sees true.
    /// </summary>
    bool mTrialPopEnable;

	/// <summary>
	/// 任务完成 故事情节之后执行
	/// </summary>
	public bool isGameAfterStory;
	/// <summary>
	/// 当下一步玩法
	/// </summary>
	public System.Action onPresent;

    void Start()
    {
    }

    /// <summary>
    /// 解锁和返回方法
    /// </summary>
    private void UnlockAndBack()
    {
        RaceLevel.instance.Unlock();

        UIChange.instance.LoadAys(UIChange.instance.LeaveRace, BackToMap);
    }

	/// <summary>
	/// 通过故事情节 解锁下一个游戏方法
	/// </summary>
	void NextLevelAfterStory()
	{
		RaceLevel.instance.Unlock();
		int newLevel = UIMap.focus.id;
		GKType type = GKManager.GetGKObject(newLevel).gkType;
		// Whether the focused map level is a story level; this decides below between returning to
		// the map and starting play at once.
		bool isStory = type == GKType.story;
		#region
		Debug.Log("1_Save Level ID");
		UIMap.SetWillPlayingLevel(UIMap.focus.id);
		#endregion

		if (isStory)
		{
			UIChange.instance.LoadAys(UIChange.instance.LeaveRace, BackToMap);
		}
		else
		{
			//这里进入玩法
			RaceLevel.Need.Load(newLevel);
			UIReady.BeginGame();
		}
	}

    /// <summary>
    /// 返回地图方法
    /// </summary>
    void BackToMap()
    {
        UIChange.instance.JumpTo("Chapters");
    }

    /// <summary>
    /// 开始结算
    /// </summary>
    /// <param name="info">奖励类</param>
    public void Begin(RewardInfo info)
    {
        LevelNeed need = RaceLevel.Need;
        bool continueRace = !need.isRace;
        if (continueRace)
        {
			//故事-->玩法 通过游戏玩法之后执行到UI结算里面
			if(isGameAfterStory)
			{
				// Cleared before the call so the story-to-play path runs once per setting of the
				// flag.
				isGameAfterStory = false;
				NextLevelAfterStory();
			} else
			{
				//解锁和返回地图
				UnlockAndBack();
			}
			return;
		}

		isPassed = info.RewardLevel != GKRewardLevel.notPass;
		// RefreshCups reports whether the reward unlocks progress; the unlock itself happens below
		// only if the level was also passed.
		bool unlock = RaceLevel.instance.RefreshCups(info.RewardLevel);
		if (GKManager.CurGKId() == 4011)
		{
			if (unlock)
			{
				Save.GetCarData().RemoveTheCar(7);
				CarSwitch.HideSomeCar(7);
				Save.GetCarData().selected = 1;
			}
		}
		if (isPassed )
		{
			if(unlock)
				RaceLevel.instance.Unlock();
		}
		WillSettle(isPassed, info, RaceLevel.Need.id);
	}

	/// <summary>
	/// 开始结算方法
	/// </summary>
	/// <param name="value">结算值</param>
	/// <param name="info">伐赏类</param>
	/// <param name="index">游戏索引</param>
    private void WillSettle(bool value, RewardInfo info, int index)
    {
        if (value)
        {
			// A pass on level 4011 shows UIGetReward instead of the usual success UI, matching the
			// car handling for the same id in Begin.
			if (index == 4011)
			{
				curSettle = UIManager.GetUI<UIGetReward>(true);
			}
			else {
				curSettle = UIManager.GetUI<UISettleSuccess>(true);
			}
        }
        else
        {
            curSettle = UIManager.GetUI<UISettleFail>(true);
        }
        curSettle.Own(ref info);
		if (onPresent != null) onPresent();
    }
}
