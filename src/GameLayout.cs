/*
 * Swaps in one prefab-built layout at a time under a parent, keyed by a pattern string.
 * GamePartLoad instantiates the PrefabLoader whose id matches and names the instance after the
 * pattern. On a switch it either destroys the old instance or hides and caches it for reuse by
 * name. GameLayout loads through it and, after any actual switch, picks up the goal component from
 * the root and the progress component from its Progress child.
 */
using System;
using UnityEngine;

/// <summary>
/// 局部资源加载
/// </summary>
[Serializable]
public class GamePartLoad
{
	public string id { get; private set; }
    public PrefabLoader[] prefabs;
    [HideInInspector]
    public GameObject loaded;
    public GameObject parent;

    BetterList<GameObject> caches;

    /// <summary>
    /// Returns true when a layout was generated or switched, and false when pattern equals the
    /// current id, which leaves the loaded object untouched.
    /// </summary>
    public bool Load(string pattern, bool isDestroyIm = true)
    {
	    if (string.IsNullOrEmpty(id))
	    {
		    Generate(pattern);
		    return true;
	    }
        if (id != pattern)
        {
            if (loaded != null)
            {
                if (isDestroyIm)
                {
                    Destroy();
                }
                else
                {
                    if (caches == null)
                    {
                        caches = new BetterList<GameObject>();
                    }
                    loaded.SetActive(false);
                    caches.Add(loaded);
                }
            }
            loaded = null;

            if (caches != null)
            {
                // Cached objects are matched by name, which Generate sets to the pattern.
                for(int i=0;i<caches.size;i++)
                {
                    if (caches[i].name == pattern)
                    {
                        loaded = caches[i];
                        loaded.SetActive(true);
                    }
                }
            }

            id = pattern;
            if (loaded == null)
            {
                Generate(pattern);
            }

            return true;
        }
        return false;
    }

    public void Generate(string pattern)
    {
        foreach (PrefabLoader loader in prefabs)
        {
            if (loader.id == pattern)
            {
                id = pattern;
                GameObject res = loader.LoadPrefab() as GameObject;
                this.loaded = NGUITools.AddChild(parent, res);
                this.loaded.name = pattern;
                this.loaded.SetActive(true);
            }
        }
    }

    public void Destroy()
    {
        if (loaded != null)
        {
            MonoBehaviour.Destroy(loaded);
            loaded = null;
        }
        if (caches != null)
        {
            for (int i = 0; i < caches.size; i++)
            {
                MonoBehaviour.Destroy(caches[i]);
            }
            caches.Clear();
        }
        // Clearing id makes the next Load generate afresh.
        id = string.Empty;
    }
}

[Serializable]
public class GameLayout
{
    [HideInInspector]
    public RaceProgressBase progress;
    [HideInInspector]
    public RaceGoalBase goal;
    public GamePartLoad loader;

    public bool Load(string pattern)
    {
        // Goal and progress are refreshed only when the loader actually switched.
        bool isLoad = loader.Load(pattern);
        if (isLoad)
        {
            goal = loader.loaded.GetComponent<RaceGoalBase>();
            Transform pro = goal.transform.FindChild("Progress");
            progress = pro.GetComponent<RaceProgressBase>();
        }
        return isLoad;
    }
}
