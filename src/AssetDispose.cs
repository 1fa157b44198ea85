using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Path and text helpers for the asset loader. Paths are keys relative to the streaming assets
/// folder, e.g. "Config/Level.csv".
/// </summary>
public class AssetDispose
{
    /// <summary>
    /// The path without its extension: "Config/Level.csv" gives "Config/Level". A dot in a folder
    /// name is left alone.
    /// </summary>
    public static string GetNoSuffixPath(string pAssetPath)
    {
        int dot = pAssetPath.LastIndexOf('.');
        if (dot < 0 || dot < pAssetPath.LastIndexOf('/'))
        {
            return pAssetPath;
        }
        return pAssetPath.Substring(0, dot);
    }

    /// <summary>
    /// The name of the asset inside its bundle: the last part of the path without its extension.
    /// </summary>
    public static string GetAssetName(string pAssetPath)
    {
        return Path.GetFileNameWithoutExtension(pAssetPath);
    }

    /// <summary>
    /// The kind of asset, from the extension. Anything that is not a text, picture, sound or
    /// material is a bundle holding a prefab.
    /// </summary>
    public static AssetType GetAssetType(string pAssetPath)
    {
        switch (Path.GetExtension(pAssetPath).ToLower())
        {
            case ".csv":
            case ".xml":
            case ".txt":
            case ".json":
                return AssetType.TEXT;
            case ".png":
            case ".jpg":
                return AssetType.TEXTURE;
            case ".mp3":
            case ".ogg":
            case ".wav":
                return AssetType.AUDIO;
            case ".mat":
                return AssetType.MAT;
        }
        return AssetType.UNITY3D;
    }

    /// <summary>
    /// The URL that WWW loads the asset from: a file:// URL under the streaming assets folder.
    /// </summary>
    public static string GetFullAssetPath(string pAssetPath)
    {
        return "file://" + Application.streamingAssetsPath + "/" + pAssetPath;
    }

    /// <summary>
    /// UTF-8 text, without the byte order mark that some editors write at the start.
    /// </summary>
    public static string GetTextWithoutBOM(byte[] pBytes)
    {
        return new UTF8Encoding(false).GetString(pBytes).TrimStart('\uFEFF');
    }
}
