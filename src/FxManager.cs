/*
 * Shared singleton that loads an effect by path or by Effect table id and parents the created
 * object to a given Transform. Every load writes the same fxObj field, so GetFxObj returns
 * whichever load finished last, which need not be the last one requested.
 */
using UnityEngine;

/// <summary>
/// 特效管理
/// </summary>
public class FxManager
{
    public static FxManager Instance = new FxManager();

    GameObject fxObj;


    public void LoadFx(string path, Transform parent)
    {
        AssetManager.LoadAsync(this, path, new LoadCallBack(FinishLoad), 2, parent);
    }

    public void LoadFx(int fxId, Transform parent)
    {
        string path = CsvTable<Effect>.GetRow(fxId).AssetPath;
        AssetManager.LoadAsync(this, path, new LoadCallBack(FinishLoad), 2, parent);
    }

    public void LoadFx(int fxId, Transform parent, float time)
    {
    }

    void FinishLoad(AssetResOut pAssetResout, params object[] pArgs)
    {
        fxObj = pAssetResout.CreateGameObject();
        // If creation yields nothing, fxObj is left null for GetFxObj.
        if (!fxObj)
        {
            Debug.Log("Creat is null");
            return;
        }
        Transform parent = (Transform)pArgs[0];
        // With no parent the object stays unparented, and its position and scale are not reset.
        if (!parent)
        {
            Debug.Log("FxParent is null");
            return;
        }
        fxObj.transform.parent = parent;
        fxObj.transform.localPosition = Vector3.zero;
        fxObj.transform.localScale = Vector3.one;
    }

    public GameObject GetFxObj()
    { 
        return fxObj;
    }
}
