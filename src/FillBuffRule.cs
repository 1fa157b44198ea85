/// <summary>
/// 充满氮气蓄力条 需要的金币
/// </summary>
public class FillBuffRule
{
    /// <summary>
    /// 金币数量
    /// </summary>
    public Fee fee;
}
