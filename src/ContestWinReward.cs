using UnityEngine;

/// <summary>
/// 比赛奖励弹出条件
/// </summary>
public enum ContestShopWinReward
{
	three,//比赛3次弹出
	five  //比赛5次弹出
}
/// <summary>
/// Called with the win condition that triggered the reward.
/// </summary>
public delegate void ContestWinReward(ContestWinCondition condition);
