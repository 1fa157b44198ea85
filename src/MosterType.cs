/// <summary>
/// Npc类型。一开始是defaultType想表示Npc是主角的车队还是2号车队还是玩家的车队，后来改成了玩家车队和npc车队
/// </summary>
public enum MosterType
{
    /// <summary>
    /// Normal is 0; Boss is implicit 1.
    /// </summary>
    Normal = 0,
    Boss,
    Npc
}
