/*
 * Demo behaviour that drives AssetManager through on-screen buttons. Models are loaded
 * synchronously, asynchronously or in batches and then instantiated at random positions. A texture
 * and an audio clip are applied to a cube, and further buttons destroy the instances and unload
 * assets. Each requested path is remembered once in mAssetPathList so the unload button can pass
 * it to AssetManager.UnLoad. Manager and cache status are printed on every OnGUI call.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetTest : MonoBehaviour 
{
	private List<string> mAssetPathList;
	private List<GameObject> mGameObjectList;
	private GameObject mCubeObject;
	
	// Use this for initialization
	void Start () {
		mAssetPathList = new List<string>();
		mGameObjectList = new List<GameObject>();
		mCubeObject = GameObject.CreatePrimitive(PrimitiveType.Cube);
		mCubeObject.transform.transform.position = new Vector3(-1.5f, 1.0f, -5.7f);
		mCubeObject.transform.transform.Rotate(65, 1, 0);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	private void AddToPathList( string pAssetPath )
	{
		// Skips duplicates, so each path is unloaded only once however often it was requested.
		if(mAssetPathList.Contains(pAssetPath))
		{
			return;
		}
		mAssetPathList.Add(pAssetPath);
	}
	
	private void DeletAllGameObject()
	{
		foreach(GameObject gameObject in mGameObjectList)
		{
			GameObject.DestroyObject(gameObject);
		}
		// Clears the cube's texture and clip so the cube no longer refers to assets that may be
		// unloaded next.
		mCubeObject.renderer.material.mainTexture = null;
		AudioSource audioSource = mCubeObject.GetComponent<AudioSource>();
		if(audioSource != null)
		{
			audioSource.clip = null;
		}
	}
	
	private void UnloadAllAssetPath()
	{
		foreach(string assetPath in mAssetPathList)
		{
			AssetManager.UnLoad(assetPath);
		}
	}
	
	private void LoadModelAsync( string pAssetPath )
	{
		AddToPathList(pAssetPath);
		// The trailing 1001 and "myName" are passed as the params arguments of LoadAsync;
		// FinishLoadModel ignores whatever arrives in pArgs.
		AssetManager.LoadAsync(this, pAssetPath, FinishLoadModel, AssetGroup.AutoFree, 1001, "myName");
	}
	
	
	private void LoadBatchAsync()
	{
		List<string> assetPathList = new List<string>();
		assetPathList.Add("Mesh_BOSS_cathrrina.unity3d");
		assetPathList.Add("Mesh_BOSS_francesco.unity3d");
		assetPathList.Add("Mesh_BOSS_giuliano.unity3d");
		assetPathList.Add("Mesh_BOSS_lucrezia.unity3d");
		assetPathList.Add("Mesh_palazzo guard.unity3d");
		
		
		foreach(string assetPath in assetPathList)
		{
			AddToPathList(assetPath);
		}
		// The path list itself is the single extra argument, so the progress callback finds it in
		// pArgs[0].
		AssetManager.LoadBatchAsync(assetPathList, AssetGroup.AutoFree, LoadAssetBatchProgress, assetPathList);
	}
	
	private void LoadBatchAsyncShiWu()
	{
		// Transaction-style batch: prepare first, add each path with its group, then start with
		// the callback.
		AssetManager.PrepareBatchAsync();
		List<string> assetPathList = new List<string>();
		assetPathList.Add("Mesh_BOSS_cathrrina.unity3d");
		assetPathList.Add("Mesh_BOSS_francesco.unity3d");
		assetPathList.Add("Mesh_BOSS_giuliano.unity3d");
		assetPathList.Add("Mesh_BOSS_lucrezia.unity3d");
		assetPathList.Add("Mesh_palazzo guard.unity3d");
		
		
		foreach(string assetPath in assetPathList)
		{
			AddToPathList(assetPath);
			AssetManager.AddBatchAsync(assetPath, AssetGroup.AutoFree);
		}
		AssetManager.StartBatchAsync(LoadAssetBatchProgress, assetPathList);
		
	}
	
	private void LoadModelRightNow( string pAssetPath )
	{
		AddToPathList(pAssetPath);
		AssetResOut assetResout = AssetManager.LoadRightNow(pAssetPath, AssetGroup.AutoFree);
		// The synchronous result goes to the same callback the asynchronous path uses, with an
		// empty pArgs.
		FinishLoadModel(assetResout);
	}
	
	private void FinishLoadModel( AssetResOut pAssetResout, params object[] pArgs)
	{
		GameObject go = pAssetResout.CreateGameObject();
		if(go != null)
		{
			// Integer Random.Range excludes the maximum, so x falls in -50..49 and y in -60..29,
			// always at depth 100.
			int x = Random.Range(-50, 50);
			int y = Random.Range(-60, 30);
			int z = 100;
			go.transform.position = new Vector3(x, y, z);
			mGameObjectList.Add(go);
		}
		
	}
	
	private void LoadAssetBatchProgress( float pProgress, params object[] pArgs )
	{
		// Partial progress is ignored; only at 1.0 are all the paths turned into instances.
		if(pProgress < 1.0f){
			return;
		}
		List<string> assetPathList = (List<string>)pArgs[0];
		foreach(string assetpath in assetPathList)
		{
			// GetFinishLoadAsset resolves whichever key the cache used, so paths with or without
			// the suffix both work.
			AssetResOut assetResout = AssetManager.GetFinishLoadAsset(assetpath);
			FinishLoadModel(assetResout);
		}
	}
	
	private void LoadTextureAsync( string pAssetPath )
	{
		AddToPathList(pAssetPath);
		AssetManager.LoadAsync(this, pAssetPath, LoadTextureCallBack, AssetGroup.AutoFree);
	}
	
	private void LoadBatchTextureAsync()
	{
		List<string> assetPathList = new List<string>();
		assetPathList.Add("Attack0 00.unity3d");
		assetPathList.Add("Attack0 01.unity3d");
		assetPathList.Add("Attack0 02.unity3d");
		assetPathList.Add("Attack0 03.unity3d");
		assetPathList.Add("Attack0 04.unity3d");
		assetPathList.Add("Attack0 05.unity3d");
		
		foreach(string assetPath in assetPathList)
		{
			AddToPathList(assetPath);
		}
		AssetManager.LoadBatchAsync(assetPathList, AssetGroup.AutoFree, LoadBatchTextureProgress, assetPathList);
	}
	
	private void LoadTextureCallBack( AssetResOut pAssetResout, params object[] pArgs )
	{
		if(pAssetResout == null){
			Debug.LogError("asset resout is null");
		}
		if(mCubeObject.renderer != null && mCubeObject.renderer.material != null)
		{
			mCubeObject.renderer.material.mainTexture = pAssetResout.GetTexture();
		}
		
	}
	
	private void LoadBatchTextureProgress( float pProgress, params object[] pArgs )
	{
		if(pProgress < 1.0f){
			return;
		}
		List<string> assetPathList = (List<string>)pArgs[0];
		// Only the first texture of the batch is applied to the cube.
		AssetResOut assetResout = AssetManager.GetFinishLoadAsset(assetPathList[0]);
		// Passing null as the params array makes pArgs null, which LoadTextureCallBack never
		// reads.
		LoadTextureCallBack(assetResout, null);
	}
	
	private void LoadAudioAsync( string pAssetPath )
	{
		AddToPathList(pAssetPath);
		AssetManager.LoadAsync(this, pAssetPath, FinishLoadAudio, AssetGroup.AutoFree);
	}
	
	
	private void FinishLoadAudio( AssetResOut pAssetResout, params object[] pArgs)
	{
		AudioSource audioSource =  mCubeObject.GetComponent<AudioSource>();
		if(audioSource == null)
		{
			// Adds the AudioSource on first use and reuses it afterwards, so a new clip replaces
			// the one playing.
			audioSource = mCubeObject.AddComponent<AudioSource>();
		}
		audioSource.clip = pAssetResout.GetAudioClip();
		audioSource.Play();
	}
	
	void OnGUI()
	{
		//使用同步加载方式时,请确保该资源所有ab包依赖的资源已经加载到了内存中
		if(GUILayout.Button("同步加载一个模型"))
		{
			string assetPath = "Mesh_BOSS_cathrrina.unity3d";
			LoadModelRightNow(assetPath);
		}
		
		//使用异步加载方式时,assetmanage会自动将要加载的ab依赖资源列表也读取到内存中
		//不会出现某种依赖资源未加载完无法创建资源再对象的情况,
			//逻辑层使用的时候,不用关系加载依赖资源的事情,AssetManager帮做了相应处理及引用计数
		if(GUILayout.Button("异步加载一个模型"))
		{
			string assetPath = "Mesh_BOSS_cathrrina.unity3d";
			LoadModelAsync(assetPath);
		}
		
		//这种方式下,不管加载多少对象,其所有需要加载资源的ab包及依赖的ab包,
		//只会加载一次,可节省io消耗及ab包加载互相重叠冗余时间
		//如果资源已经在缓存中,则从缓存中直接创建新对象
		if(GUILayout.Button("异步加载一批资源"))
		{
			LoadBatchAsync();
		}
		
		
		//这种方式是事务化封装的异步加载方式,先定义需要加载的资源列表,然后加载资源
		//定义资源列表的时候,会计算其需要的ab依赖包,相同的依赖ab包只会加载一次
		if(GUILayout.Button("异步加载一批资源-事务加载方式"))
		{
			LoadBatchAsyncShiWu();
		}
		
		if(GUILayout.Button("加载一张图片"))
		{
			string assetPath = "Attack0 00.unity3d";
			LoadTextureAsync(assetPath);
		}
		if(GUILayout.Button("加载一批图片"))
		{
			LoadBatchTextureAsync();
		}
		
		if(GUILayout.Button("加载一个音频"))
		{
			// Random.Range(1, 6) picks 1 to 5, so paths run from bg1.unity3d to bg5.unity3d.
			string assetPath = "bg" + Random.Range(1, 6) + ".unity3d";
			LoadAudioAsync(assetPath);
		}
		
		if(GUILayout.Button("删除加载的模型"))
		{
			DeletAllGameObject();
		}
		
		if(GUILayout.Button("删除指定路径资源"))
		{
			UnloadAllAssetPath();
		}
		
		if(GUILayout.Button("删除没引用的资源"))
		{
			AssetManager.UnloadAllNotUserAsset();
		}
		
		// OnGUI can run several times per frame, so these prints repeat on every GUI event.
		AssetManager.PringMsg(); 
		AssetCache.GetInstance().PringMsg();
	}
}
