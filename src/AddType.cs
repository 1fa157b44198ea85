public enum AddType
{
    /// <summary>
    /// Null is 0, so a default AddType means neither stacking nor refresh.
    /// </summary>
    Null,
    Data,   //叠加数据
    Time    //刷新时间
}


/// <summary>
/// Buff类型
/// </summary>
public enum BuffType
{
    /// <summary>
    /// Data is 0 and is the default.
    /// </summary>
    Data,   //数值
    buff,    //开关
    Nitrous
}
