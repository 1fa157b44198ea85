/// <summary>
/// Boss listener kinds: two bosses and Earth, numbered 0 to 2.
/// </summary>
public enum BossListenerType
{
    Boss_1,
    Boss_2,
    Earth,
};
