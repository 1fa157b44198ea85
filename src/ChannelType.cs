/// <summary>
/// 渠道类型
/// </summary>
public enum ChannelType
{
    /// <summary>
    /// None is 0 and is the default.
    /// </summary>
    None = 0,
    EvnoNia = 1
}
