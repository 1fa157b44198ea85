/// <summary>
/// 镜头路径类型。
/// normal:默认类型
/// Npc:npc类型
/// Role:人物类型(玩家自己所在车类型)
/// </summary>
public enum CgType
{
    /// <summary>
    /// Explicit 0 to 2; normal is the default.
    /// </summary>
    normal = 0,
    Npc = 1,
    Role = 2,
}

/// <summary>
/// CG事件完成回调
/// </summary>
public delegate void CgEventHandle();
