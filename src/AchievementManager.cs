/*
 * Builds an array of max achievement entries from index alone. Entry i has id i+1, progress i,
 * reward i*10 of "coin", and target max. With max 100, entry 3 has id 4, progress 3/100 and a
 * reward of 30.
 */
using UnityEngine;

public class AchievementManager
{
    public AchievementData[] datas;

    /// <summary>
    /// 后台发来的数据。不足的补充private的数据补满
    /// </summary>
    /// <param name="max"></param>
    public AchievementManager (int max)
    {
        datas = new AchievementData[max];

        for (int i = 0; i < max; i++)
        {
            datas[i] = new AchievementData()
            {
                bonusCount = i * 10,
                bonusType = "coin",
                id = i + 1,
                curProgress = i,
                max = max
            };
        }
    }
}
