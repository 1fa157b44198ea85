/// <summary>
/// 碰撞对象类型 as the NPC's collision handler compares it with ObjectData.objectType.
/// </summary>
public class HideObjectType
{
    public const ObjectType NPC = ObjectType.NPC;
}
