/// <summary>
/// Load kinds Csv, MainAsset and SceneAsset, numbered 0 to 2.
/// </summary>
public enum LoadAssetType
{
    Csv = 0,
    MainAsset = 1,
    SceneAsset = 2,
};
