using UnityEngine;

public enum GKType
{
    /// <summary>
    /// story is 0; the rest are implicit, so order matters.
    /// </summary>
    story = 0,
    gather,
    chase,
    overtake,
    time,
    drifting,
    elude,
    destroy,
    combo,
    strike,
    Qualifying,
    DestoryMS,//摧毁MS
    LessHP,   //保证生命值
    BeHitNum, //只能被撞
    SPTime,   //氮气总时间
    Endless, //无限道

    /// <summary>
    /// Values continue implicitly from Endless.
    /// </summary>
    Race,      //逆神
	WeedOut,
    DestoryBoss,//摧毁战鹰、幻影
    //呼啸、极无、闪克关，暂时使用
    CgShow
}
