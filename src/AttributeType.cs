//属性类型，枚举一开始是为了统一CSV属性文本
public enum AttributeType
{
    /// <summary>
    /// Codes are explicit, with gaps at 106–108 and 114–116, and they are not declared in numeric
    /// order.
    /// </summary>
    MoveSpeed = 101,
    MaxSpeed = 102,
    Accelerate = 103,
    TurnSpeed = 104,
    Impact = 105,
    PerMoveSpeed = 109,
    PerMaxSpeed = 110,
    PerAccelerate = 111,
    PerTurnSpeed = 112,
    PerImpact = 113,
    Glod = 120, //金币
    PGlod = 121, //金币倍率 
    Phantom = 117,  //幽灵模式
	Shield = 118, 	//无敌
	Sprint = 119,  	//氮气
	Magnet = 122,           //金币吸附
}
