/// <summary>
/// 游戏类型
/// </summary>
public enum GameType
{
    /// <summary>
    /// Starts at 1; 0 is not a member.
    /// </summary>
    Normal    = 1,
    Infinite  = 2,
    JinJi     = 3
}
