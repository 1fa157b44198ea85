/// <summary>
/// 地图节点的类型
/// </summary>
/// 
public enum MapNode
{
    /// <summary>
    /// Boss is 0 and is the default.
    /// </summary>
    Boss, 
    Normal,
    Story,
    Lock,
    LockOpen
};
