using System.Collections.Generic;

/// <summary>
/// What a finished race gives: the cup reached, the props won (prop id to count), the coins of the
/// level and the coins picked up, and the result text shown.
/// </summary>
public class RewardInfo
{
    public GKRewardLevel RewardLevel;
    public Dictionary<int, int> PropDict = new Dictionary<int, int>();
    public int CoinBase;
    public int CoinGather;
    public string result = string.Empty;
}
