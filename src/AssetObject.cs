/*
 * Tracks one asset through download and caching. StartDown opens a WWW request, StartLoadAsync may
 * start an asynchronous GameObject load from the downloaded bundle, and FinishLoadAsync stores the
 * result in AssetCache by asset type and calls back every queued AssetUser. Users added after
 * completion are called back at once. If AssetManager no longer lists the path as waiting when
 * loading ends, the result is thrown away instead of cached.
 */
using UnityEngine;
using System.Collections.Generic;
public class AssetObject
{	
	private string mAssetPath;
	private int mAssetGroup;
	private WWW mAssetWWW;
	private AssetType mAssetType;
	private bool mIsFinishLoadAsync;
	private List<AssetUser> mAssetUserList;
	private AssetBundleRequest mAssetBundleRequest;
	
	public AssetObject( string pAssetPath )
	{
		mAssetWWW = null;
		mAssetPath = pAssetPath;
		mIsFinishLoadAsync = false;
		// Starts at -1, the value of AssetGroup.Forever, until a user or SetAssetGroup replaces
		// it.
		mAssetGroup = -1;
		mAssetUserList = new List<AssetUser>();
		mAssetType = AssetDispose.GetAssetType(mAssetPath);
	}
	
	public int assetGroup
	{
		get{ return mAssetGroup;}
	}
	
	public string assetPath
	{
		get{ return mAssetPath;}
	}
	
	private bool AssetCanUse()
	{
		return mAssetWWW != null && mAssetWWW.error == null;
	}
	
	public void AddAssetUser( AssetUser pAssetUser )
	{
		if(mIsFinishLoadAsync)
		{
			pAssetUser.NoticUserFinishLoad();
		}else
		{
			mAssetUserList.Add(pAssetUser);
		}
		// Runs in both branches, so the asset always ends up in the group of the most recent user.
		SetAssetGroup(pAssetUser.assetGroup);
	}
	
	public void SetAssetGroup( int pAssetGroup )
	{
		mAssetGroup = pAssetGroup;
	}
	
	public WWW StartDown()
	{
		string assetURL = mAssetPath;
		// A path with no dot gets the .unity3d extension, e.g. "bg3" downloads "bg3.unity3d".
		if(!assetURL.Contains("."))
		{
			assetURL += ".unity3d";
		}
		mAssetWWW = new WWW(AssetDispose.GetFullAssetPath(assetURL));
		return mAssetWWW;
	}
	
	public void StartLoadAsync()
	{
		if(!AssetCanUse()){
			return;
		}
		if(mAssetType != AssetType.UNITY3D)
		{
			return;	
		}
		
		string assetName = AssetDispose.GetAssetName(mAssetPath);
		
		if(AssetCache.GetInstance().InAssetCache(mAssetPath))
		{
			Debug.Log("asset has exit:" + mAssetPath);
		}
		mAssetBundleRequest = mAssetWWW.assetBundle.LoadAsync(assetName, typeof(GameObject));
	}
	
	/// <summary>
	/// Reports true when no bundle request was started, so non-UNITY3D types and failed downloads
	/// count as finished at once.
	/// </summary>
	public bool IsFinishLoadAsync()
	{
		if(mAssetBundleRequest == null)
		{
			return true;
		}
		return mAssetBundleRequest.isDone;
	}
	
	
	public AssetBundleRequest GetABRequest()
	{
		return mAssetBundleRequest;
	}
	
	public void FinishLoadAsync()
	{
		// When the path is no longer waiting, the bundle is unloaded together with every object
		// loaded from it, references are dropped, and no user is notified.
		if(!AssetManager.AssetInWaiting(mAssetPath))
		{
			if(AssetCanUse())
			{
				if(mAssetType == AssetType.UNITY3D)
				{
					//这里为什么要释放整个AB,因为释放单个的assetbundle的时候,主资源会不断地增加,不知道原因
					mAssetWWW.assetBundle.Unload(true);
				}
			}
			mAssetWWW = null;
			mAssetUserList = null;
			mAssetBundleRequest = null;
			return;	
		}
		if(mAssetType == AssetType.TEXTURE)
		{
			AssetCache.GetInstance().AddAssetObject(mAssetPath, mAssetWWW.texture, mAssetGroup);
		}else if(mAssetType == AssetType.AUDIO)
		{
			if(AssetCanUse())
			{
				AssetCache.GetInstance().AddAssetObject(mAssetPath, mAssetWWW.assetBundle.mainAsset, mAssetGroup);
			}
		}else
		if(mAssetType == AssetType.TEXT)
		{
			string assetContext;
			if(assetPath.EndsWith(".csv"))
			{
				assetContext = mAssetWWW.text;
			}else
			{
				assetContext = AssetDispose.GetTextWithoutBOM(mAssetWWW.bytes);
			}
			AssetCache.GetInstance().AddAssetText(mAssetPath, assetContext, mAssetGroup);
		}else if(mAssetType == AssetType.MAT)
		{
			if(AssetCanUse())
			{
				AssetCache.GetInstance().AddAssetObject(mAssetPath, mAssetWWW.assetBundle.mainAsset as Material, mAssetGroup); 
			}
		}else
		{
			if(mAssetBundleRequest != null)
			{
				AssetCache.GetInstance().AddAssetObject(mAssetPath, mAssetBundleRequest.asset, mAssetGroup);
			}
		}
		
		foreach(AssetUser assetUser in mAssetUserList)
		{
			assetUser.NoticUserFinishLoad();
		}
		// Once the flag is set, AddAssetUser takes the finished branch, so the user list that
		// Release nulls is never touched again.
		mAssetUserList.Clear();
		mIsFinishLoadAsync = true;
		AssetManager.RemoveWaitLoadAsset(mAssetPath);
		Release();
	}
	
	/// <summary>
	/// Unload(false) frees the bundle but keeps the objects already taken from it, which AssetCache
	/// now holds. The finally block clears the references even if unloading throws.
	/// </summary>
	public void Release()
	{
		try{
			if(AssetCanUse())
			{
				if(mAssetType == AssetType.UNITY3D || mAssetType == AssetType.MAT)
				{
					mAssetWWW.assetBundle.Unload(false);
				}
			}
		}
		finally{
			mAssetWWW = null;
			mAssetUserList = null;
			mAssetBundleRequest = null;
		}
	}
	
}
