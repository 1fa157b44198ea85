using UnityEngine;

/// <summary>
/// 面板滑入滑出类型枚举
/// </summary>
/// 
public enum SlipType
{
    /// <summary>
    /// In is 0 and is the default.
    /// </summary>
    In,
    PingPong,
    Out,
    None
}
