using UnityEngine.UI;
using UnityEngine;

public enum RaceMissileType
{
    /// <summary>
    /// Starts at 1; explicit values 1 to 8.
    /// </summary>
    Hit = 1,        //追击
    Block = 2,      //拦截
    Duck = 3,       //闪躲
    SpeedUp = 4,    //加速
    SpeedCut = 5,   //减速
    Goodbye = 6,    //再见
    Weak = 7,        //弱化
    Warning = 8,    //警告
};
