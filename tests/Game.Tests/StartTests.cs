/*
 * Boots a returning player's game to the main menu in an isolated run, then checks the menu is
 * showing, the latest level is 4019, and no level is loaded.
 */
using UnityEngine;
using Xunit;

[Collection("game")]
public class StartTests
{
    [Fact]
    public void ReturningPlayerReachesTheMainMenu() { GameRun.Isolated(ReturningPlayer); }

    static void ReturningPlayer()
    {
        GameRun.BootToMainMenu();

        Assert.True(UIManager.GetUI<UIMain>(false).InShowing());
        Assert.Equal(4019, UIMap.GetLastestLevelByCal());
        Assert.Null(GKManager.CurGKObject());
    }
}
