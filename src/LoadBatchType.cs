/// <summary>
/// Asset group of the NPC models that NPCBirthMgr loads in a batch for the scene.
/// </summary>
public class LoadBatchType
{
    public const int CachePrefab = AssetGroup.SceneElement;
}
