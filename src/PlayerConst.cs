using System.Collections.Generic;

/// <summary>
/// 玩家常量
/// </summary>
public class PlayerConst
{
    /// <summary>
    /// 起跑的道路里程: the player and the race's actors start from here.
    /// </summary>
    public const float StartLen = 0f;

    /// <summary>
    /// 车尾特效: the Effect row shown under the car's moveFx point for each move state.
    /// </summary>
    public static readonly Dictionary<CarFxType, int> CarFxTypeDict = new Dictionary<CarFxType, int>
    {
        { CarFxType.Straight, 1001 },
        { CarFxType.Drift, 1004 },
    };
}
