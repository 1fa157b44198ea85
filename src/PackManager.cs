/*
 * Static shortcuts that change the saved PackData balances and prop counts directly, without the
 * checks or refresh events of PackData.Cost and Earn, plus two session counters cleared by
 * ReleasePack.
 */
using UnityEngine;

public class PackManager : ManagerBase
{
	public static PackManager Instance = new PackManager();
	public static int Coin { get; set; }
	public static int CollectionCount { get; set; }
	public override void Init()
	{
		
	}
	public static void CoinAdd(int pCoin)
	{
		Save.GetPackData().CoinCount += pCoin;
	}
	public static void CoinReduce(int pCoin)
	{
		Save.GetPackData().CoinCount -= pCoin;
	}
	public static void DiamondAdd(int pDiamond)
	{
		Save.GetPackData().DiamondCount += pDiamond;
	}
	public static void DiamondReduce(int pDiamond)
	{
		Save.GetPackData().DiamondCount -= pDiamond;
	}
	public static void CommonPropAdd(int pPropId, int pPropCount)
	{
		// The indexer throws if the id has no entry in CommonProps.
		Save.GetPackData().CommonProps[pPropId.ToString()].count += pPropCount;
	}
	public static void CommonPropReduce(int pPropId, int pPropCount)
	{
		Save.GetPackData().CommonProps[pPropId.ToString()].count -= pPropCount;
	}
	
	public static void ReleasePack()
	{
		Coin = 0;
		CollectionCount = 0;
	}
}
