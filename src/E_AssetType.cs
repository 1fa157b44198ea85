/// <summary>
/// Asset group of the player's car models and effects, unloaded with the race scene.
/// </summary>
public class E_AssetType
{
    public const int E_Prefab = ConstGroupId.PlayerGroupId;
}
