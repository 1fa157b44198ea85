/// <summary>
/// Asset group of assets that are only cached for later instances (the gatling effects); they are
/// freed by AssetManager.UnloadAllNotUserAsset.
/// </summary>
public class AssetLoadFlag
{
    public const int AssetOnly = AssetGroup.AutoFree;
}
