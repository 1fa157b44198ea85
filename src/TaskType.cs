/// <summary>
/// 任务类型
/// </summary>
public enum TaskType
{
    /// <summary>
    /// Null is 0, the default; the other codes run 1 to 16 with no gaps.
    /// </summary>
    Null = 0,
    Wins = 1,
    Drift = 2,
    OverTake = 3,
    Stars = 4,
    Carlevel = 5,
    Cars = 6,
    Riders = 7,
    RiderLevel = 8,
    Coins = 9,
    Scores = 10,
    SportsWin = 11,
    LevelWin = 12,
    Draw = 13,
    Friends = 14,
    Tasks = 15,
    Upload = 16
}
