using UnityEngine;

public enum HeadAct
{
    /// <summary>
    /// Null is 0 and is the default.
    /// </summary>
    Null,
    Scale,      //放大
    Color,      //颜色
    Vibrate     //震动
}
