/// <summary>
/// Sort keys: by GameObject, by Id, or by creation time.
/// </summary>
public enum SortMode
{
    ByGameObject,
    ById,
    ByCreationTime
}
