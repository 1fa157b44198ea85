/// <summary>
/// NPC AI 类型 (Npc.AIType); 200 marks a police car.
/// </summary>
public enum NPCAIType
{
    Police = 200,
}
