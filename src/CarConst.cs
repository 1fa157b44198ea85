/*
 * Holds shared car-handling tuning constants, wheel object names, the car physics layer mask, a
 * label per car type and the name of the overtake trigger objects.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// CarLayer is a bit mask, 1 shifted by the index of the "Car" layer, computed once at static
/// initialisation for use in layer-mask queries.
/// </summary>
public class CarConst
{
    //控制时最大旋转角度
    public const float CtrTurnAngle = 20;

    //回归中心点时候速度
    public const float InCenterSpeed = 30;

    //浮点速度
    public const float CenterDrag = 400;

    //浮动
    public const int HorMoveDrag = 50;

    //车辆速度参数
    public const float CarSpeedParam = 3.6f;

    //车辆加速度参数
    public const float CarAccelerateParam = 1.0f;

    //轮子列表
    public static List<string> WheelList = new List<string>(new string[6] { "WheelBL", "WheelBR", "WheelML", "WheelMR", "WheelFL", "WheelFR" });

    //轮子列表
    public static List<string> FrontWheelList = new List<string>(new string[2] { "WheelFL", "WheelFR" });

    //车辆层级
    public static int CarLayer = 1 << LayerMask.NameToLayer("Car");

    //车辆类型集合
    public static Dictionary<CarType, string> CarTypeDict = new Dictionary<CarType, string>() { { CarType.AllCar, "全部车" } };

    //汽车超车检测框
    public static string OverTakeBox = "OverTake";
}
