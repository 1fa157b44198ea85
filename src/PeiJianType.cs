using UnityEngine;

/// <summary>
/// Starts at 1; 0 is not a member.
/// </summary>
public enum PeiJianType
{
	//引擎
	Engine = 1,
	//氮气瓶
	DanQi = 2,
	//大保唯挡泥皮
	DaBaoWei = 3,
	//油箱
	OilBox = 4,
	//尾翼
	WeiYi = 5,
	//增压器
	ZengYaQi = 6
}
