/*
 * Pauses and resumes the game through Main.Puase, with extra handling while the in-game UI is
 * showing a tutorial. When pausing during a tutorial, it first records whether the level itself
 * was paused. When resuming, it restores that recorded level pause state and then unpauses.
 * Enable(true) has to come before Enable(false) for the saved state to matter; otherwise the level
 * pause is restored to false.
 */
using UnityEngine;

/// <summary>
/// 对暂停事件更细的操作控制，如在关卡引导暂停下，用户按下power按钮（power按钮疲劳之类）
/// </summary>
public class PauseGlobal
{
    public static readonly PauseGlobal instance = new PauseGlobal();

    #region UIPower调用

    bool gkPauseState;

    UIGame game;

    public void Enable(bool value, bool isPlayPause = true)
    {
        if (game == null)
        {
            // Cached after the first non-null result, so later calls skip the lookup.
            game = UIManager.GetUI<UIGame>(false);
        }
        if (game != null && game.InShowing())
        {
            if (value)
            {
                if (game.isInTutorial)
                {
                    gkPauseState = GKManager.GKInPause();
                }
                Main.Puase(true, isPlayPause);
            }
            else
            {
                if (game.isInTutorial)
                {
                    GKManager.GKPause(gkPauseState);
                    gkPauseState = false;
                    Main.Puase(false, isPlayPause);
                }
                else
                {
                    Main.Puase(false, isPlayPause);
                }

            }
        }
        else
        {
            Main.Puase(value, isPlayPause);
        }
    }

    #endregion
}
