/// <summary>
/// 增益type
/// </summary>
public enum BuffFx
{
    /// <summary>
    /// Starts at 1; 0 is not a member.
    /// </summary>
    Normal = 1, //道具
    Special = 2, //加速
}
