/// <summary>
/// 成就数据结构 GC friendly
/// </summary>

public struct AchievementData
{

    /// <summary>
    /// Value type with a string field; copies are shallow, so edits made through a copy leave the
    /// original unchanged.
    /// </summary>
    public int id;                //成就ID 对齐SS
    public string description;    //描述
    public int curProgress;       //当前进度
    public int max;               //最大进度
    public string bonusType;      //奖励类型
    public int bonusCount;        //奖励数量
}
