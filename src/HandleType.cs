using UnityEngine;

public enum HandleType{
	/// <summary>
	/// Spelled "Noraml" as it stands; starts at 1.
	/// </summary>
	Noraml = 1, //复活，加时，蒄力。漂移连击等
    RandomBox = 2,    //随机奖励
    Coin = 3    //金币道路
}
