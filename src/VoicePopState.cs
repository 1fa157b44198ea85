/*
 * Voice pop states; None sits at 3 among values 0 to 5.
 */
using UnityEngine;

/// <summary>
/// 喇叭音效发生状态，浮动从头上来，浮动放大缩小，浮动从右边出来后浮动飞走
/// </summary>
public enum VoicePopState
{
    HeadIn = 0,
    HornPop = 1,
    MsgIn = 2,
    None = 3,
    WordIn = 4,
    MsgValid = 5
}
