public enum PickUpHandleType
{
    /// <summary>
    /// Starts at 1; explicit values 1 to 11.
    /// </summary>
    Coin = 1,   //加入金币
    RangeBox = 2, //范围炸弹
    AddTime = 3, //增加时间
    EnergyBox = 4,//增加能量
    FinishLine = 5,//冲线/加时间
    Accelerating = 6,  //加速喷火
    Chest = 7, //宝箱道具
    Recover = 8, //维修
    Gas = 9, //捡油箱
    Nitrogen = 10,  //捡氮气
    SpLevel = 11  //SP等级上限增加
};
