/// <summary>
/// 装备状态
/// </summary>
public enum EquipState
{
    /// <summary>
    /// None is 0 and is the default.
    /// </summary>
    None = 0,
    HintEquip = 1,
    Equiped = 2
}
