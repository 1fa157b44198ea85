/// <summary>
/// 事件
/// </summary>
public delegate void EventHandle(object[] pArgs);


public enum EventKey
{
    /// <summary>
    /// None is 0 and is the default; the rest are implicit.
    /// </summary>
    None = 0,
    /// <summary>
    /// All later values are implicit, so insert new keys only at the end to keep existing numbers.
    /// </summary>
    MyTest,

    BuffStart,    //buff开始
    BuffEnd,    //buff结束

    EnterScene, //游戏开始进入场景,
    LevelScene, //游戏结束要离开场景

    LoadRoad, //加载道路
    DeleteRoad, //删除道路
    Loading,//显示读条加载功能
    LoadAsset,//加载AB中的Unity5资源

    PropNormal, //吃到道具一般
    PropPile, //吃到道具堆
    PropFix, //吃到道具修理
    PropSpecial, //吃到道具特殊

    GKProgress,//关卡进度条
    GKReward,//关卡星级领取

    GKAddTime, //时间增加事件

    AccountInfo,    // 用户详情

    BeginRace, //玩家开始启动比赛，用于计算奖金

    TimeOver,//比赛结束

    RefleshCoin,//刷新金币
    RefleshDiamond,//刷新钻石

    OverTake, //玩家超越对手

    ShowTutorial,//显示引导界面
    NextHint,//显示下一个引导提示
    TutorialFinish,//完成用户引导

    RefleshSlots,//刷新格子区域

    BuyCar,//购买车
    BuyGirl,//购买车手
    PlaceMine,//布雷事件

    ChangeMove, //玩家自己移动情况发生改变

    CollideRoadSideEnter, //碰撞到路边范围开始管辖
    CollideRoadSideExit, //碰撞到路边范围结束管辖

    RefreshAchieve,//刷新成就列表
    RefreshMission,//刷新任务列表

    Special,//特殊道路，目前用于计算喷火数量

    GasStationPoint,//特殊道路加速

    PropInJinJi,//吃到了金币

    SpecialKill,//秒杀怪物事件

    StartWeedOut,

    PlayNowInGK,//马上开始关卡

    RefleshMiniBoard,//刷新小喇叭内容

    ShowDriftStatus,//显示漂移连击或失去连击状态

    refreshName, // 刷新名字
    /// <summary>
    /// Last key; append new ones after it.
    /// </summary>
    PlayGKVideo,//播放关卡结束动画
}
