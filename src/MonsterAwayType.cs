/// <summary>
/// 怪物离场方式 (Monster.AwayType)
/// </summary>
public enum MonsterAwayType
{
    Normal = 0,
    Boss = 1,
}
