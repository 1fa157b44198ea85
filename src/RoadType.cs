using UnityEngine;

public enum RoadType
{
    /// <summary>
    /// None is 0; road kinds start at 8.
    /// </summary>
    None = 0,           // 各种原因造成的不生成任何道路
    Straight = 8,       // 直道
    LeftCurve = 9,      // 左弯
    RightCurve = 10,    // 右弯
}
