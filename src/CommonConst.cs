/// <summary>
/// 通用的固定值
/// </summary>
public class CommonConst
{
    /// <summary> 
    /// 表示对象为空
    /// </summary>
    public const string NullValue = "----";
    /// <summary>
    /// 文件加载的分隔符
    /// </summary>
    public const string FileSplid = "|";
    /// <summary>
    /// 数据值的分隔列表
    /// </summary>
    public const string ValueSpld = ",";
}
