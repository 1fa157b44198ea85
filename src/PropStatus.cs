using UnityEngine;
/// <summary>
/// 开始关卡的道具
/// </summary>
public class StartProp
{
    /// <summary>
    /// 道具id
    /// </summary>
    public int id;

    /// <summary>
    /// 道具数量
    /// </summary>
    public int count;
}
/// <summary>
/// 道具使用状态
/// </summary>
public class PropStatus
{
    /// <summary>
    /// count defaults to 0. isAutoUsing starts false.
    /// </summary>
    public PropStatus(int id, int count = 0)
    {
        this.id = id;
        this.count = count;
    }

    // 道具ID
    public int id;

    // 道具数量
    public int count;

    //是否自动使用
    public bool isAutoUsing;
}
