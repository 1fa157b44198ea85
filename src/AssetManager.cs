/*
 * Static entry point for asset loading: a lazily created single instance owns one AssetManagerMC,
 * and most calls simply forward to it. Two calls work against AssetCache directly instead.
 * LoadRightNow loads synchronously through Resources.Load, and GetFinishLoadAsset builds a result
 * handle for an asset that is already cached. Batch loading can be done in one call, or, as
 * AssetTest does it, by calling PrepareBatchAsync, then AddBatchAsync once per path, then
 * StartBatchAsync.
 */
using UnityEngine;
using System.Collections.Generic;
public delegate void LoadCallBack( AssetResOut pAssetResout, params object[] pArgs);
public delegate void LoadBatchCallBack( float pProgress, params object[] pArgs);
public class AssetManager
{
	private static AssetManager mInstance;
	private AssetManagerMC mAssetManagerMC;
	
	public AssetManager()
	{
		
	}
	
	public static AssetWaiting LoadAsync( object pOwner, string pAssetPath, LoadCallBack pLoadCallBack, int pAssetGroup = AssetGroup.AutoFree, params object[] pArgs )
	{
		return GetInstance().mAssetManagerMC.LoadAsync(pOwner, pAssetPath, pLoadCallBack, pAssetGroup, pArgs);
	}
	
	public static void LoadBatchAsync( List<string> pPathList, int pAssetGroup, LoadBatchCallBack pLoadBatchCallBack, params object[] pArgs )
	{
		GetInstance().mAssetManagerMC.LoadBatchAsync(pPathList, pAssetGroup, pLoadBatchCallBack, pArgs);
	}
	
	public static void PrepareBatchAsync()
	{
		GetInstance().mAssetManagerMC.PrepareBatchAsync();
	}
	
	public static void AddBatchAsync( string pAssetPath, int pAssetGroup )
	{
		GetInstance().mAssetManagerMC.AddBatchAsync(pAssetPath, pAssetGroup);
	}
	
	public static void StartBatchAsync( LoadBatchCallBack pLoadBatchCallBack, params object[] pArgs )
	{
		GetInstance().mAssetManagerMC.StartBatchAsync(pLoadBatchCallBack, pArgs);
	}
	
	/// <summary>
	/// Unloads both the path as given and its AssetDispose.GetNoSuffixPath form, because
	/// LoadRightNow caches under the converted form. The second call is skipped when the two forms
	/// match.
	/// </summary>
	public static void UnLoad( string pAssetPath )
	{
		GetInstance().mAssetManagerMC.UnLoad(pAssetPath);
		
		string realPath = AssetDispose.GetNoSuffixPath(pAssetPath);
		if(!realPath.Equals(pAssetPath))
		{
			GetInstance().mAssetManagerMC.UnLoad(realPath);
		}
	}
	
	/// <summary>
	/// Loads on the calling thread, and only when the converted path is not cached yet. The
	/// returned handle carries pAssetGroup even if the cache already held the asset under another
	/// group.
	/// </summary>
	public static AssetResOut LoadRightNow( string pAssetPath, int pAssetGroup = AssetGroup.AutoFree)
	{		
		string realAssetPath = AssetDispose.GetNoSuffixPath(pAssetPath);
		AssetResOut assetResout = new AssetResOut(realAssetPath, pAssetGroup);
		if(!AssetCache.GetInstance().InAssetCache(realAssetPath))
		{
			 Object assetObject = Resources.Load(realAssetPath);
			AssetCache.GetInstance().AddAssetObject(realAssetPath, assetObject, pAssetGroup);
		}
		return assetResout;
	}
	
	/// <summary>
	/// Tries the path as given first and falls back to the converted form, so it finds whichever
	/// key the asset was cached under. The group comes from the cache, not from the caller.
	/// </summary>
	public static AssetResOut GetFinishLoadAsset( string pAssetPath )
	{
		if(!AssetCache.GetInstance().InAssetCache(pAssetPath))
		{
			pAssetPath = AssetDispose.GetNoSuffixPath(pAssetPath);
		}
		int assetGroup = AssetCache.GetInstance().GetAssetGroup(pAssetPath);
		return new AssetResOut(pAssetPath, assetGroup);
		
	}
	
	public static void UnloadGroup( int pAssetGroup )
	{
		GetInstance().mAssetManagerMC.UnloadGroup(pAssetGroup);
	}
	
	public static void UnloadAllNotUserAsset()
	{
		GetInstance().mAssetManagerMC.UnloadGroup(AssetGroup.AutoFree);
	}
	
	public static void RemoveWaitLoadAsset( string pAssetPath )
	{
		GetInstance().mAssetManagerMC.RemoveWaitLoadAsset(pAssetPath);
	}
	
	public static bool AssetInWaiting( string pAssetPath )
	{
		return GetInstance().mAssetManagerMC.AssetInWaiting(pAssetPath);
	}
	
	public static void PringMsg()
	{
		GetInstance().mAssetManagerMC.PringMsg();
	}
	
	public static void ResourceAsync( string pPath, ResourceLoadHandle pHandle = null, params object[] pArgs )
	{
		GetInstance().mAssetManagerMC.ResourceAsync(pPath, pHandle, pArgs);
	}
	
	/// <summary>
	/// Creates the instance and its AssetManagerMC on first use, so no static call needs setup
	/// beforehand.
	/// </summary>
	private static AssetManager GetInstance()
	{
		if(mInstance == null)
		{
			mInstance = new AssetManager();
			mInstance.Init();
		}
		return mInstance;
	}
	
	private void Init()
	{
		mAssetManagerMC = new AssetManagerMC();
		mAssetManagerMC.Init();
	}
}
