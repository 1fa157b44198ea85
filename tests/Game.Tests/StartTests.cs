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

    [Fact]
    public void EveryTableLoadsAllItsRows() { GameRun.Isolated(EveryTable); }

    static void EveryTable()
    {
        GameRun.BootToMainMenu();

        foreach (string name in CsvList.AllCsvList)
        {
            string[] lines = System.IO.File.ReadAllText(System.IO.Path.Combine(Application.streamingAssetsPath, "Config", name + ".csv")).Replace("\r", "").Split('\n');
            int rows = 0;
            while (3 + rows < lines.Length && lines[3 + rows].Length > 0) rows++;
            System.Type table = typeof(CsvTable<>).MakeGenericType(typeof(CsvRow).Assembly.GetType(name));
            System.Collections.IDictionary loaded = (System.Collections.IDictionary)table.GetMethod("GetTable").Invoke(null, null);
            Assert.True(rows == loaded.Count, name + ": " + loaded.Count + " of " + rows + " rows");
        }
    }
}
