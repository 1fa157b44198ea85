using UnityEngine;

/// <summary>
/// 玩家管理: holds the PlayerObject of the current race and passes the race's calls on to it.
/// </summary>
public class PlayerManager
{
    private static PlayerObject m_Player = null;
    /// <summary>
    /// The player last cleared: its car's parts still run until the car's Destroy is done.
    /// </summary>
    private static PlayerObject m_Cleared = null;

    /// <summary>
    /// 当前速度 (米/s), written by the car's mover.
    /// </summary>
    public static float playerSpeed;

    /// <summary>
    /// The player of the current race; null before ResetPlayer and once the cleared player's car is
    /// destroyed.
    /// </summary>
    public static PlayerObject GetPlayer()
    {
        if (m_Player == null && m_Cleared != null && m_Cleared.CarModel != null)
            return m_Cleared;
        return m_Player;
    }

    /// <summary>
    /// 重置玩家: the first call of a race creates the player, every call loads its car model again.
    /// </summary>
    public static void ResetPlayer()
    {
        if (m_Player == null)
        {
            m_Player = new PlayerObject();
            // A buff's start and end (nitro, ...) change the car's target speed.
            EventManager.RegisterEvent(EventKey.BuffStart, ChangeMoveBuff);
        }
        m_Player.ResetPlayer(null);
        PlayerRun.StartRun();
    }

    private static void ChangeMoveBuff(object[] pArgs)
    {
        m_Player.ChangeMoveBuff(BuffManager.Instnace.GetBuffInfo());
    }

    /// <summary>
    /// 清除玩家 when the scene is released.
    /// </summary>
    public static void ClearPlayer()
    {
        if (m_Player == null)
        {
            return;
        }
        EventManager.RemoveEvent(EventKey.BuffStart, ChangeMoveBuff);
        PlayerRun.StopRun();
        m_Player.Release();
        m_Cleared = m_Player;
        m_Player = null;
        playerSpeed = 0f;
    }

    /// <summary>
    /// A steering key pressed; both keys together make a drift.
    /// </summary>
    public static void EnterHorMove(MoveType pMoveType)
    {
        if (m_Player != null)
        {
            m_Player.DownLeftRight(pMoveType);
        }
    }

    /// <summary>
    /// A steering key released.
    /// </summary>
    public static void LevelHorMove(MoveType pMoveType)
    {
        if (m_Player != null)
        {
            m_Player.UpLeftRight(pMoveType);
        }
    }

    public static void Puase(bool pIsPuase)
    {
        if (m_Player != null)
        {
            m_Player.Puase(pIsPuase);
        }
    }

    public static void StopDrift()
    {
        if (m_Player != null)
        {
            m_Player.StopDrift();
        }
    }
}
