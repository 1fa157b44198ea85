using System;

/// <summary>
/// 操作界面信息 Operate及其子类应该在此类的二级粒子d对象中们一个Operate组件
/// </summary>
[Serializable]
public class OperateInfo
{
    /// <summary>
    /// 操作界面类型
    /// </summary>
    public OperateType type;

    /// <summary>
    /// 操作界面预制的路径
    /// </summary>
    public string path = string.Empty;
}
