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

    [Fact]
    public void NewPlayerGoesFromTheLoadingIntoTheIntroLevel() { GameRun.Isolated(NewPlayer); }

    static void NewPlayer()
    {
        GameRun.Boot();

        // UIStart opens the intro only when the loading has reached 100 %.
        Assert.True(GameRun.Until(() => GKManager.CurGKObject() != null));
        Assert.Equal(4010, GKManager.CurGKObject().gkId);
        Assert.Equal(1, PlayerPrefs.GetInt("video"));
        Assert.NotNull(CsvTable<MainConfig>.GetRow(112));
    }
}
