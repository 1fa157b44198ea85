using UnityEngine.UI;
using UnityEngine;

//作废
public enum PropType
{
    /// <summary>
    /// Values skip 5, 9–11 and 14, so new members need explicit numbers that do not collide.
    /// </summary>
    Common = 1,         //普通道具（直接使用增益或减益道具，周易吃道路上传入的的道具 ，不用）
    Girl = 2,           //宝箱里面可能获得的车手
    Car = 3,            //宝箱里面可能获得的车辆
    Pack = 4,           // 宝箱内可以获得金币、角色碎片等
    Coin = 6,               //飞车币
    Diamond = 7,            //钻石
    ReviveCoin = 8,          //金币复活
    JinJie = 12,            //车手 - 晋级用
    SuiPian = 13,           //车手 - 碎片用
    Parts = 15, //车辆配件
    /// <summary>
    /// Weapon is 16 and follows Parts at 15.
    /// </summary>
    Weapon = 16,   //武器
    OnKeyMaxLevel = 17,   //一键满级
    ChangeCarRepair = 18
};
