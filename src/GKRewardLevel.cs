public enum GKRewardLevel
{
    /// <summary>
    /// Non-negative values equal the star count, so the level can be used as a number of stars;
    /// notPass is -1.
    /// </summary>
    notPass = -1, //未完成
    normal = 0,   //已完成，未领取
    gold = 3, //金,3颗星
    silver = 2,//银,2颗星
    copper = 1,//铜,1颗星
};
