using UnityEngine;
using Xunit;

[Collection("game")]
public class StartTests
{
    [Fact]
    public void ReturningPlayerReachesTheMainMenu() { GameRun.Isolated(ReturningPlayer); }

    static void ReturningPlayer()
    {
        GameRun.Boot(() =>
        {
            PlayerPrefs.SetInt("SaveVersion", 3);
            PlayerPrefs.SetInt("video", 1);
            PlayerPrefs.SetString("GKData", "{\"f\":0,\"c\":0,\"g\":{\"4010\":{\"a\":1,\"g\":1},\"4011\":{\"a\":1,\"g\":1},\"4019\":{\"a\":1,\"g\":-1}}}");
            PlayerPrefs.Save();
        });

        // The start screen destroys itself when it hands over to the main menu.
        Assert.True(GameRun.Until(() => UIChange.loading == null && UIChange.instance.Cur != null && UIChange.instance.Cur.name == "Main"));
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
