/*
 * Resolves a prefab from an assigned reference, or failing that by Resources.Load on path. The
 * anchored subclass instantiates it as a child of anchor through NGUITools.AddChild and can return
 * a component from the instance.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class PrefabLoader 
{
    public string id;
    public string path;
    public GameObject prefab;

    public virtual Object LoadPrefab()
    {
        // An assigned prefab takes precedence; path is read only when none is set.
        if (prefab != null)
            return prefab;

        if (string.IsNullOrEmpty(path))
        {
            Debug.Log("没有填写路径");
            return null;
        }

        return Resources.Load<Object>(path);
    }
}

[Serializable]
public class AnchorPrefabLoader : PrefabLoader
{
    public GameObject anchor;

    public GameObject LoadInstance()
    {
        var pf = LoadPrefab();
        var instance = NGUITools.AddChild(anchor, pf as GameObject);
        return instance;
    }

    public T Load<T>() where T : Component
    {
        var pf = LoadPrefab() as GameObject;
        var go = NGUITools.AddChild(anchor, pf);
        return go.GetComponent<T>();
    }
}
