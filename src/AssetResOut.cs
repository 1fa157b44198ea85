/*
 * Lightweight handle that names a cached asset by path and group. It holds no asset itself: each
 * getter asks AssetCache for the entry under assetPath at call time, so results reflect any later
 * unload.
 */
using UnityEngine;

public class AssetResOut  {
	//资源的分组,方便以后添加或卸载一类对象
	public int assetGroup;
	//原始路径
	public string assetPath;
	
	public AssetResOut( string pAssetPath, int pAssetGroup )
	{
		assetPath = pAssetPath;
		assetGroup = pAssetGroup;
	}
	
	public GameObject CreateGameObject()
	{
		return AssetCache.GetInstance().CreateGameObject(assetPath);
	}
	
	public T GetObject<T>() where T : Object
	{
		return AssetCache.GetInstance().GetObject<T>(assetPath);
	}
	
	public Texture GetTexture()
	{
		return AssetCache.GetInstance().GetTexture(assetPath);
	}
	
	public AudioClip GetAudioClip()
	{
		return AssetCache.GetInstance().GetAudioClip(assetPath);
	}

	public string GetText()
	{
		return AssetCache.GetInstance().GetText(assetPath);
	}
	
}
