/// <summary>
/// Car promote type.
/// 车辆促销类型
/// </summary>
/// 
public enum CarPromoteType
{
    /// <summary>
    /// Starts at 1; 0 is not a member.
    /// </summary>
    Trial = 1,
    Sale = 2
}
