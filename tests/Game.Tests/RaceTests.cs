using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class RaceTests
{
    [Fact]
    public void Explore() { GameRun.Isolated(ExploreScenario); }

    static void ExploreScenario()
    {
        GameRun.BootToMainMenu();
        UIManager.GetUI<UIMain>(false).NaviToMap();
        Assert.True(GameRun.Until(() => UIChange.instance.Cur.name == "Chapters", 10));
        UIMap map = UIManager.GetUI<UIMap>(true);
        GameRun.Until(() => false, 3);
        Debug.Log("RACE: map showing " + map.InShowing() + " active " + map.gameObject.activeInHierarchy + " detail active " + map.chapterDetail.gameObject.activeInHierarchy);
        Assert.True(GameRun.Until(() => map.chapterDetail[4019] != null, 10));
        Debug.Log("RACE: clicked null " + (map.chapterDetail[4019].clicked == null) + " active " + GKManager.GetGKObject(4019).active);
        UICamera.Click(map.chapterDetail[4019].gameObject);
        Assert.True(GameRun.Until(() => UIChange.instance.Cur.name == "Ready" && UIManager.GetUI<UIReady>(false) != null && UIManager.GetUI<UIReady>(false).InShowing(), 10));
        Debug.Log("RACE: ready shown");
        UIManager.GetUI<UIReady>(true).PlayGame();
        for (int k = 0; k < 6; k++) { GameRun.Until(() => false, 2); Debug.Log("RACE: t" + k + " loading=" + (UIChange.loading == null ? "null" : UIChange.loading.name + " showing " + UIChange.loading.InShowing()) + " gk=" + GKManager.CurGKObject() + " cur=" + UIChange.instance.Cur.name + " game=" + UIManager.GetUI<UIGame>(true).InShowing() + " pct=" + UIChange.loading.percent + " player=" + PlayerManager.GetPlayer()); }
        Assert.True(GameRun.Until(() => UIManager.GetUI<UIGame>(true).InShowing(), 30));
        Debug.Log("RACE: game shown");
        Assert.NotNull(PlayerManager.GetPlayer());
        float start = PlayerManager.GetPlayer().GetPosition();
        GameRun.Until(() => false, 5);
        Debug.Log("RACE: pos " + start + " -> " + PlayerManager.GetPlayer().GetPosition());
        for (int k = 0; k < 9; k++) { GameRun.Until(() => false, 10); Debug.Log("RACE: k" + k + " pos=" + (PlayerManager.GetPlayer() == null ? -1 : PlayerManager.GetPlayer().GetPosition()) + " speed=" + PlayerManager.playerSpeed + " time=" + GKTime.CurTime() + " gk=" + GKManager.CurGKObject() + " cur=" + UIChange.instance.Cur.name + " revive=" + (UIManager.GetUI<UIRevive>(false) != null && UIManager.GetUI<UIRevive>(false).InShowing()) + " fail=" + (UIManager.GetUIObject("UISettleFail", false) != null && UIManager.GetUIObject("UISettleFail", false).InShowing()) + " succ=" + (UIManager.GetUI<UISettleSuccess>(false) != null && UIManager.GetUI<UISettleSuccess>(false).InShowing())); }
    }
}
