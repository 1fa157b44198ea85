/// <summary>
/// 任务状态
/// </summary>
public enum TaskStatus
{
    /// <summary>
    /// Starts at 1; 0 is not a member.
    /// </summary>
    InPorgress = 1,
    InFinish = 2
}
