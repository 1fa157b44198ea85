using UnityEngine;

/// <summary>
/// One AssetCache entry: a loaded object or a text, with the group it is unloaded with.
/// </summary>
public class CacheObject
{
    public int assetGroup;
    public Object assetObject;
    public string text;

    public CacheObject(Object pObject, int pAssetGroup)
    {
        assetObject = pObject;
        assetGroup = pAssetGroup;
    }

    public CacheObject(string pText, int pAssetGroup)
    {
        text = pText;
        assetGroup = pAssetGroup;
    }
}
