/*
 * Persisted lottery counters and the last leave time, used to detect when a day has passed.
 */
using System;

/// <summary>
/// 当前计数索引， 需要关注可选项个数
/// 是否跨天
/// </summary>
public class LotterySaveData : SaveBase
{
    public int totalTimes;
    public int times;
    public string leaveMoment;

    public LotterySaveData()
    {
    }

    public bool CheckNewDay()
    {
        bool crossDay = false;
        if (string.IsNullOrEmpty(this.leaveMoment))
        {
            // With no stored time, the first check counts as a new day and records the current
            // time.
            SaveQuitTime();
            crossDay = true;
        }
        else
        {
            DateTime recoredTime = Convert.ToDateTime(leaveMoment);
            // Compares elapsed whole days, not calendar dates. For example, 23:00 to 01:00 the
            // next day gives 0 days, so it does not count as a new day. The stored time is
            // refreshed only when a new day is found.
            crossDay = (DateTime.Now - recoredTime).Days > 0;
            if (crossDay)
            {
                SaveQuitTime();
            }
        }
        return crossDay;
    }

    private void SaveQuitTime()
    {
        // Written in the current culture's format, which is the format Convert.ToDateTime parses
        // back.
        leaveMoment = DateTime.Now.ToString();
    }
    /// <summary>
    /// 用作重置计数
    /// </summary>
    public void SuccessChouOnce(bool isFree = false)
    {
        // Free draws raise only totalTimes. Paid draws cycle times through 1 to 10, so an 11th
        // paid draw sets it back to 1.
        if(!isFree)
        {
            times++;
            if(times > 10)
            {
                times = 1;
            }
        }
        totalTimes++;
    }
    /// <summary>
    /// 存储离线时间
    /// </summary>
    public void RecordQuit()
    {
        leaveMoment = DateTime.Now.ToString();
    }

    public override void Init()
    {
        base.Init();
        totalTimes = 0;
        times = 1;
    }
}
