/// <summary>
/// Two kinds: Missile is 0 and Buff is 1, so Missile is the default.
/// </summary>
public enum ComPropType
{
    Missile = 0,
    Buff = 1
}
