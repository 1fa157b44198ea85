public enum BuffRelation
{
    /// <summary>
    /// Mutex is 0 and is the default; Null is last and so is not 0.
    /// </summary>
    Mutex,      //互斥
    Replayed,   //重复
    TimeAdd,    //时间叠加
    DataAdd,    //数值叠加
    Coexist,    //并存
    /// <summary>
    /// Null is the last member, value 5, not 0, so a default BuffRelation is Mutex.
    /// </summary>
    Null        //特殊处理
}


/// <summary>
/// Buff类型
/// </summary>
public enum BuffSpecialType
{
    Null,
    Magnet,        //磁铁吸集
    Phantom,       //幽灵
    CameraBlur,    //画面扭曲
    CameraMove,    //镜头拉伸
    SpeedLine,     //实现类速度线
    OverTake,      //超越
    Missile,       //智能导弹
    SpeedUpTips,   //无敌提示
    SpeedCutTips,  //垃圾提示
	Shield,  	   //无敌
	Invisible,     //隐身
	Fly,           //飞行

}
