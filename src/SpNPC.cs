/// <summary>
/// A race rival rammed by the sprinting player: it is slowed while the player overtakes it.
/// </summary>
public class SpNPC
{
    private NPCObject m_NpcObject;

    public SpNPC(NPCObject pNpcObject)
    {
        m_NpcObject = pNpcObject;
        m_NpcObject.ReduceCurSpeed(Config.HitDropSpeed);
    }
}
