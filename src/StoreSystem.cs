/// <summary>
/// 项目经理确定的规则
/// 商店的系统
/// 现在：
/// 砖石
/// 金币
/// 商店
/// </summary>
public class StoreSystem
{
    public static StoreAnalysis analysis = new StoreAnalysis();
}
