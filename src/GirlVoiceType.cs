/// <summary>
/// 车手语音类型
/// </summary>
public enum GirlVoiceType
{
    /// <summary>
    /// Codes run 1 to 14 without gaps, so zero, the default, names no voice.
    /// </summary>
    RuWanDao = 1,
    OverTake = 2,
    GetDanQi = 3,
    MissileFree = 4,
    KuangBiao = 5,
    CrashCar = 6,
    HuanYing = 7,
    GetCiTie = 8,
    GetCoins = 9,
    OverOneNpcInQualifying = 10,
    OverAllNpcInChase = 11,
    GetHuDun = 12,
    GetChest = 13,
    PassCheckPoint = 14
}
