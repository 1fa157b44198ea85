/// <summary>
/// 车型等级
/// </summary>
/// 
public enum CarLevel
{
    /// <summary>
    /// Values rise with rank, so C &lt; B &lt; A &lt; S &lt; VIP in numeric comparisons.
    /// </summary>
    C = 0,
    B = 1,
    A = 2,
    S = 3,
    VIP = 4
}
