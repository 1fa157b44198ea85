/// <summary>
/// Asset group of the player's weapon models (cast to int as the group of AssetManager.LoadAsync).
/// </summary>
public enum ResourceType
{
    PlayerWeapon = ConstGroupId.PlayerGroupId,
}
