using UnityEngine;

/// <summary>
/// 备用选择状态
/// </summary>
public enum ReadySelState
{
    /// <summary>
    /// selling is 0 and is the default.
    /// </summary>
    selling = 0,  //出售状态
    DisableSel = 1,//不可选择
    Enable = 2,   //可选状态
    DisableInGK = 3//置灰，关卡中不可点击状态
}
