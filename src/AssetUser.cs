/*
 * One pending load request, holding the owner's hash code, path, group, callback and extra
 * arguments. NoticUserFinishLoad builds an AssetResOut and invokes the callback at most once,
 * because it then calls UnEnable. Calling UnEnable earlier cancels the notification, which is what
 * AssetWaiting does.
 */
using UnityEngine;
public class AssetUser
{
	private bool mEnable;
	private int mAssetGroup;
	private int mOwnerHasCode;
	private string mAssetPath;
	private object[] mArgs;
	private LoadCallBack mLoadCallBack;

	public AssetUser( int pOwnerHasCode, string pAssetPath, LoadCallBack pLoadCallBack, int pAssetGroup, params object[] pArgs )
	{
		mEnable = true;
		mArgs = pArgs;
		mAssetPath = pAssetPath;
		mAssetGroup = pAssetGroup;
		mOwnerHasCode = pOwnerHasCode;
		mLoadCallBack = pLoadCallBack;
	}
	
	public string assetPath
	{
		get{return mAssetPath;}
	}
	
	public int assetGroup
	{
		get{return mAssetGroup;}
	}
	
	public int ownerHasCode
	{
		get{return mOwnerHasCode;}
	}
		
	public void UnEnable()
	{
		mEnable = false;
		mArgs = null;
		mLoadCallBack = null;
	}
	
	public void NoticUserFinishLoad()
	{
		if(!mEnable || mLoadCallBack == null)
		{
			return;	
		}

		AssetResOut resOut = new AssetResOut(mAssetPath, mAssetGroup);
		mLoadCallBack(resOut, mArgs);
		UnEnable();
		
	}
}
