/// <summary>
/// 头像视图类型
/// </summary>
public enum ActorViewType
{
    /// <summary>
    /// None is 0, the default for an uninitialized field.
    /// </summary>
    None,
    Ranking, 
    Head
}
