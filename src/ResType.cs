/// <summary>
/// Asset group of the monster models; MonsterMgr.ClearAllMonster unloads it.
/// </summary>
public class ResType
{
    public const int monsterRes = AssetGroup.Monster;
}
