/// <summary>
/// 玩家移动状态, as the player's MoveType holds it.
/// </summary>
public class PlayerMoveType
{
    /// <summary>
    /// 直行: no steering key held.
    /// </summary>
    public const MoveType Run = MoveType.None;
}
