using UnityEngine;
using Xunit;

[Collection("game")]
public class StartTests
{
    [Fact]
    public void ReturningPlayerReachesTheMainMenu()
    {
        GameRun.Boot(folder =>
        {
            PlayerPrefs.SetInt("SaveVersion", 3);
            PlayerPrefs.SetInt("video", 1);
            PlayerPrefs.SetString("GKData", "{\"f\":0,\"c\":0,\"g\":{\"4010\":{\"a\":1,\"g\":1},\"4011\":{\"a\":1,\"g\":1},\"4019\":{\"a\":1,\"g\":-1}}}");
            PlayerPrefs.Save();
        });

        Assert.True(GameRun.Until(() => UIChange.loading == null && Main.Instance != null && UIChange.instance.Cur != null && UIChange.instance.Cur.name == "Main"));
        UIMain main = UIManager.GetUI<UIMain>(false);
        Assert.True(main.InShowing());
        Assert.Equal(4019, UIMap.GetLastestLevelByCal());
        Assert.False(UIManager.GetUI<UIGame>(false) != null && UIManager.GetUI<UIGame>(false).InShowing());
    }
}
