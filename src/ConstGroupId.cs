/// <summary>
/// Asset groups (see AssetGroup) that the scene unloads when a race ends.
/// </summary>
public class ConstGroupId
{
    public const int ScenceGroupId = AssetGroup.SceneElement;
    public const int PlayerGroupId = 4;
}
