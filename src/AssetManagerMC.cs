using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The loader behind AssetManager. Texts and pictures are downloaded with WWW from the streaming
/// assets folder (AssetObject does the download and caching); prefabs, sounds and materials, which
/// would come from asset bundles that are not shipped, are loaded from Resources as LoadRightNow
/// does. Callbacks come through AssetUser once the asset is in AssetCache.
/// </summary>
public class AssetManagerMC
{
    // Downloads in progress, by path.
    private Dictionary<string, AssetObject> m_WaitLoadDict;
    // The batch being put together by PrepareBatchAsync and AddBatchAsync.
    private List<string> m_BatchPathList;
    private List<int> m_BatchGroupList;
    // Runs the load coroutines and the Resources.LoadAsync queue.
    private ResourceLoad m_ResourceLoad;

    public void Init()
    {
        m_WaitLoadDict = new Dictionary<string, AssetObject>();
        m_BatchPathList = new List<string>();
        m_BatchGroupList = new List<int>();
        GameObject go = new GameObject("AssetManager");
        go.hideFlags = HideFlags.HideInHierarchy;
        Object.DontDestroyOnLoad(go);
        m_ResourceLoad = go.AddComponent<ResourceLoad>();
    }

    /// <summary>
    /// An asset already in the cache is handed back at once; otherwise the callback comes when it
    /// has loaded. Several requests for one path share one download.
    /// </summary>
    public AssetWaiting LoadAsync(object pOwner, string pAssetPath, LoadCallBack pLoadCallBack, int pAssetGroup, params object[] pArgs)
    {
        int ownerHasCode = pOwner == null ? 0 : pOwner.GetHashCode();
        AssetUser assetUser = new AssetUser(ownerHasCode, pAssetPath, pLoadCallBack, pAssetGroup, pArgs);
        if (AssetCache.GetInstance().InAssetCache(pAssetPath))
        {
            assetUser.NoticUserFinishLoad();
            return new AssetWaiting(assetUser);
        }

        AssetType assetType = AssetDispose.GetAssetType(pAssetPath);
        if (assetType != AssetType.TEXT && assetType != AssetType.TEXTURE)
        {
            m_ResourceLoad.StartCoroutine(DoResourceLoad(assetUser));
            return new AssetWaiting(assetUser);
        }

        AssetObject assetObject;
        if (!m_WaitLoadDict.TryGetValue(pAssetPath, out assetObject))
        {
            assetObject = new AssetObject(pAssetPath);
            m_WaitLoadDict.Add(pAssetPath, assetObject);
            assetObject.AddAssetUser(assetUser);
            m_ResourceLoad.StartCoroutine(DoLoad(assetObject));
        }
        else
        {
            assetObject.AddAssetUser(assetUser);
        }
        return new AssetWaiting(assetUser);
    }

    private IEnumerator DoLoad(AssetObject pAssetObject)
    {
        WWW www = pAssetObject.StartDown();
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("load asset error, path = " + pAssetObject.assetPath + ", " + www.error);
        }
        pAssetObject.StartLoadAsync();
        while (!pAssetObject.IsFinishLoadAsync())
        {
            yield return null;
        }
        pAssetObject.FinishLoadAsync();
    }

    /// <summary>
    /// Loads from Resources by the path without its extension, one frame later, as a download
    /// would come.
    /// </summary>
    private IEnumerator DoResourceLoad(AssetUser pAssetUser)
    {
        yield return null;
        string assetPath = pAssetUser.assetPath;
        if (!AssetCache.GetInstance().InAssetCache(assetPath))
        {
            Object assetObject = Resources.Load(AssetDispose.GetNoSuffixPath(assetPath));
            AssetCache.GetInstance().AddAssetObject(assetPath, assetObject, pAssetUser.assetGroup);
        }
        pAssetUser.NoticUserFinishLoad();
    }

    public void LoadBatchAsync(List<string> pPathList, int pAssetGroup, LoadBatchCallBack pLoadBatchCallBack, params object[] pArgs)
    {
        PrepareBatchAsync();
        foreach (string assetPath in pPathList)
        {
            AddBatchAsync(assetPath, pAssetGroup);
        }
        StartBatchAsync(pLoadBatchCallBack, pArgs);
    }

    public void PrepareBatchAsync()
    {
        m_BatchPathList.Clear();
        m_BatchGroupList.Clear();
    }

    public void AddBatchAsync(string pAssetPath, int pAssetGroup)
    {
        m_BatchPathList.Add(pAssetPath);
        m_BatchGroupList.Add(pAssetGroup);
    }

    /// <summary>
    /// Loads the batch; the callback gets the share loaded so far after each asset, and 1 after the
    /// last (at once for an empty batch).
    /// </summary>
    public void StartBatchAsync(LoadBatchCallBack pLoadBatchCallBack, params object[] pArgs)
    {
        List<string> pathList = new List<string>(m_BatchPathList);
        List<int> groupList = new List<int>(m_BatchGroupList);
        PrepareBatchAsync();
        if (pathList.Count == 0)
        {
            pLoadBatchCallBack(1f, pArgs);
            return;
        }
        int loadedCount = 0;
        for (int i = 0; i < pathList.Count; i++)
        {
            LoadAsync(this, pathList[i], (AssetResOut pAssetResout, object[] pLoadArgs) =>
            {
                loadedCount++;
                pLoadBatchCallBack((float)loadedCount / pathList.Count, pArgs);
            }, groupList[i]);
        }
    }

    /// <summary>
    /// Drops the cache entry; a download still running for the path is dropped when it ends.
    /// </summary>
    public void UnLoad(string pAssetPath)
    {
        RemoveWaitLoadAsset(pAssetPath);
        AssetCache.GetInstance().UnLoad(pAssetPath);
    }

    public void UnloadGroup(int pAssetGroup)
    {
        AssetCache.GetInstance().UnLoadGroup(pAssetGroup);
    }

    public void RemoveWaitLoadAsset(string pAssetPath)
    {
        m_WaitLoadDict.Remove(pAssetPath);
    }

    public bool AssetInWaiting(string pAssetPath)
    {
        return m_WaitLoadDict.ContainsKey(pAssetPath);
    }

    /// <summary>
    /// Debug counts, drawn from OnGUI.
    /// </summary>
    public void PringMsg()
    {
        GUILayout.Label("Asset Waiting count = " + m_WaitLoadDict.Count);
        AssetCache.GetInstance().PringMsg();
    }

    public void ResourceAsync(string pPath, ResourceLoadHandle pHandle, params object[] pArgs)
    {
        m_ResourceLoad.ResourceAsync(pPath, pHandle, pArgs);
    }
}
