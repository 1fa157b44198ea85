/*
 * Holds an AssetUser so its pending callback can be cancelled.
 */
using UnityEngine;

public class AssetWaiting  {
	private AssetUser mAssetUser;
	
	public AssetWaiting( AssetUser pAssetUser )
	{
		mAssetUser = pAssetUser;
	}
	
	public void UnEnable()
	{
		mAssetUser.UnEnable();
	}
}
