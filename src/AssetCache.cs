/*
 * Keeps one shared, lazily created registry of loaded assets keyed by asset path, each wrapped in
 * a CacheObject that holds a Unity object or a text string plus an integer group number. Callers
 * add entries, then read them back through typed getters, which all go through GetContainObject
 * for the lookup and error logging. Entries are dropped one path at a time, by group number, or
 * all at once, so group numbers let a caller release a related batch together. A separate material
 * dictionary, keyed by parent name and material name, backs ResetShader.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Object = UnityEngine.Object;

public class AssetCache
{
    /// <summary>
    /// Set by GetInstance, which also calls Init; an instance built with the public constructor
    /// alone has null dictionaries until Init runs.
    /// </summary>
    private static AssetCache mInstance;

    private Dictionary<string, CacheObject> mCacheObjectDict; //保存各个资源节点类

    private Dictionary<string, Material> mMaterialDict;

    public AssetCache()
    {
    }

    public static AssetCache GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new AssetCache();
            mInstance.Init();
        }
        return mInstance;
    }

    private void Init()
    {
        mCacheObjectDict = new Dictionary<string, CacheObject>();
        mMaterialDict = new Dictionary<string, Material>();
    }

    public void AddAssetObject(string pAssetPath, UnityEngine.Object pObject, int pAssetGroup)
    {
        // A duplicate path only logs an error; the indexer assignment below then replaces the old
        // entry, so the last add wins.
        if (mCacheObjectDict.ContainsKey(pAssetPath))
        {
            Debug.LogError("assetPath has exit, path = " + pAssetPath);
        }
        CacheObject assetNode = new CacheObject(pObject, pAssetGroup);
        mCacheObjectDict[pAssetPath] = assetNode;
    }

    //文本先保存这里
    public void AddAssetText(string pAssetPath, string pText, int pAssetGroup)
    {
        if (mCacheObjectDict.ContainsKey(pAssetPath))
        {
            Debug.LogError("assetPath has exit, path = " + pAssetPath);
        }
        CacheObject assetNode = new CacheObject(pText, pAssetGroup);
        mCacheObjectDict[pAssetPath] = assetNode;
    }

    //初始化一个GameObject
    public GameObject CreateGameObject(string pAssetPath)
    {
        // GetContainObject has already logged the reason when this is null.
        Object lAssetObj = GetContainObject(pAssetPath);

        if (lAssetObj == null)
        {
            return null;
        }

        // The cached asset itself stays untouched; a non-GameObject asset makes the as cast return
        // null.
        GameObject lGameObject = GameObject.Instantiate(lAssetObj) as GameObject;
        return lGameObject;
    }

    private void ResetShader(GameObject pGObject, string pParentName)
    {
        if (pGObject == null)
        {
            return;
        }

        // The first material met under a key, such as "Hero_Skin" for parent "Hero" and material
        // "Skin", gets its shader re-resolved by name and is stored. Later materials with that key
        // are swapped for the stored one, so objects sharing a parent name share material
        // instances.
        if (pGObject.transform.renderer != null)
        {
            Material singleMat = null;
            Material cacheMat = null;
            Material[] arrMats = pGObject.renderer.materials;
            for (int i = 0; i < arrMats.Length; i++)
            {
                singleMat = arrMats[i];
                string key = pParentName + "_" + singleMat.name;
                if (!mMaterialDict.TryGetValue(key, out cacheMat))
                {
                    cacheMat = singleMat;
                    cacheMat.shader = Shader.Find(cacheMat.shader.name);
                    mMaterialDict.Add(key, cacheMat);
                }
                arrMats[i] = cacheMat;
            }
            pGObject.renderer.sharedMaterials = arrMats;
        }

        int childCount = pGObject.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            // Children reuse the same parent name, so equal material names anywhere in the
            // hierarchy map to one cached material.
            ResetShader(pGObject.transform.GetChild(i).gameObject, pParentName);
        }
    }

    public string GetText(string pAssetPath)
    {
        CacheObject assetNode = null;
        // A missing path gives an empty string with no log, unlike the object getters, which log
        // and return null.
        if (!mCacheObjectDict.TryGetValue(pAssetPath, out assetNode))
        {
            return string.Empty;
        }
        return assetNode.text;
    }

    //获取一个Texture
    public Texture GetTexture(string pAssetPath)
    {
        Object assetObject = GetContainObject(pAssetPath);
        if (assetObject == null)
        {
            return null;
        }
        return (assetObject as Texture);
    }

    public AudioClip GetAudioClip(string pAssetPath)
    {
        Object assetObject = GetContainObject(pAssetPath);
        if (assetObject == null)
        {
            return null;
        }
        return (assetObject as AudioClip);
    }

    //可获得从AssetBundle中Load的对象
    public T GetObject<T>(string pAssetPath) where T : UnityEngine.Object
    {
        T reObject = null;
        Object cacheObject = GetContainObject(pAssetPath);
        if (cacheObject == null)
        {
            return null;
        }

        try
        {
            // The as cast returns null rather than throwing when the cached object is not a T.
            reObject = cacheObject as T;
        }
        catch (Exception e)
        {
            reObject = null;
            Debug.LogException(e);
        }
        return reObject;
    }

    public bool InAssetCache(string pAssetPath)
    {
        return mCacheObjectDict.ContainsKey(pAssetPath);
    }

    public void ChangeAssetGroup(string pAssetPath, int pAssetGroup)
    {
        // Unknown paths are ignored, so no entry is created here.
        if (!mCacheObjectDict.ContainsKey(pAssetPath))
        {
            return;
        }
        CacheObject assetNode = mCacheObjectDict[pAssetPath];
        assetNode.assetGroup = pAssetGroup;
    }

    public int GetAssetGroup(string pAssetPath)
    {
        if (!mCacheObjectDict.ContainsKey(pAssetPath))
        {
            // -1 means the path is not cached.
            return -1;
        }
        return mCacheObjectDict[pAssetPath].assetGroup;
    }

    /// <summary>
    /// Only the cache reference is removed; the Unity object itself is not destroyed or unloaded
    /// here.
    /// </summary>
    public void UnLoad(string pAssetPath)
    {
        if (mCacheObjectDict.ContainsKey(pAssetPath))
        {
            mCacheObjectDict.Remove(pAssetPath);
        }
    }

    public void UnLoadGroup(int pAssetGroup)
    {
        // Keys are gathered first because removing from a Dictionary while enumerating it throws.
        List<string> removeList = new List<string>();

        foreach (KeyValuePair<string, CacheObject> pair in mCacheObjectDict)
        {
            if (pair.Value.assetGroup == pAssetGroup)
            {
                removeList.Add(pair.Key);
            }
        }

        foreach (string key in removeList)
        {
            mCacheObjectDict.Remove(key);
        }
    }

    public void UnLoadAssetAll()
    {
        mCacheObjectDict.Clear();
    }

    public void PringMsg()
    {
        // GUILayout calls only work while Unity is running OnGUI.
        GUILayout.Label("Asset Cache count = " + mCacheObjectDict.Count);
    }

    private Object GetContainObject(string pAssetPath)
    {
        CacheObject cacheObjet = null;

        if (!mCacheObjectDict.TryGetValue(pAssetPath, out cacheObjet))
        {
            Debug.LogError("AssetCache is not contain:" + pAssetPath);
            return null;
        }

        // A path whose entry holds no object is logged differently from a path that is absent.
        if (cacheObjet == null || cacheObjet.assetObject == null)
        {
            Debug.LogError("AssetObject is null(AssetPath = " + pAssetPath + ")");
            return null;
        }

        return cacheObjet.assetObject;
    }
}
