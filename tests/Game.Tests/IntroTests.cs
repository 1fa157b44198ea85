using UnityEngine;
using Xunit;

// The first run: a new player's start plays the intro level 4010; the overtake level 4011 follows,
// whose reward popup runs the first tutorial talk (story 6011) and moves the player on to car 1,
// the car the game selects after 4011; the next start shows it.
[Collection("game")]
public class IntroTests
{
    [Fact]
    public void NewPlayerWinsBothIntroLevelsAndIsTakenOnToTheCarShop() { GameRun.Isolated(IntroPlayed); GameRun.Isolated(StartedAgain); }

    static void IntroPlayed()
    {
        GameRun.Boot();
        // UIStart opens the intro only when the loading has reached 100 %, after the video.
        Assert.True(GameRun.Until(() => GKManager.CurGKObject() != null && GKManager.CurGKObject().gkId == 4010));
        Assert.Equal(1, PlayerPrefs.GetInt("video"));
        UIGame game = UIManager.GetUI<UIGame>(true);
        Assert.True(GameRun.Until(() => game.InShowing() && game.goal.timing.isPlaying, 30));

        PackData pack = Save.GetPackData();
        int coins = pack.CoinCount, props = pack.GetProp(1001).count;
        // The win itself is RaceTests.TimedLevelWon; after 4010 its "Continue" leads to the menu.
        RaceTests.DriveToTheFinish(50f, 30);
        UIBase success = null;
        Assert.True(GameRun.Until(() => (success = UIManager.GetUIObject("UISettleSuccess", false)) != null && success.InShowing(), 10));
        // Level 4010 pays its coins (RewardCoin 100) and its first-clear prop (1001:1).
        Assert.Equal(coins + 100, pack.CoinCount);
        Assert.Equal(props + 1, pack.GetProp(1001).count);
        UICamera.Click(((UISettleSuccess)success).btnContinue.gameObject);
        Assert.True(GameRun.Until(() => GKManager.CurGKObject() == null && UIChange.instance.Cur.name == "Main" && UIManager.GetUI<UIMain>(false).InShowing(), 20));
        Assert.False(game.InShowing());

        // The map keeps 4011's node shut; UIStart.EnterMain plays it, at the next start, for a player
        // whose latest level is 4011 (the test calls it as EnterMain does).
        Assert.Equal(4011, UIMap.GetLastestLevelByCal());
        UIGlobal.DirectPlay(4011);
        Assert.True(GameRun.Until(() => GKManager.CurGKObject() != null && GKManager.CurGKObject().gkId == 4011, 30));
        Assert.True(GameRun.Until(() => game.InShowing() && game.goal.timing.isPlaying, 30));

        // One car passed is the pass (Level 4011: Pass 1); the overtake rules are TrafficTests'.
        Assert.True(TrafficTests.DriveThroughTheTraffic(60) >= 1);
        Assert.True(GameRun.Until(() => UIManager.GetUIObject("UIGetReward", false) != null && UIManager.GetUIObject("UIGetReward", false).InShowing(), 10));
        Assert.Equal(coins + 200, pack.CoinCount);
        Assert.True(GameRun.Until(() => StoryManager.isRunningTheStory(6011), 10));
        UILabel content = DialogueManager.Instance.GetDialogueObject().GetComponentInChildren<DialogueUI>().transform.FindChild("Content").GetComponent<UILabel>();
        Assert.Equal("超车成功！新的赛车在等你。", content.text);

        // The tap ends the talk, and the settlement goes on (the next level is 4019: the car shop).
        Assert.True(GameRun.Until(() => DialogueManager.Instance.CanClick, 5));
        Input.Tap();
        Assert.True(GameRun.Until(() => UIChange.instance.Cur.name == "CarShop" && GKManager.CurGKObject() == null, 20));
        Assert.Equal(1, Save.GetStoryData().GetFinishCount(6011));
        Assert.False(game.InShowing());
        Assert.Equal(4019, UIMap.GetLastestLevelByCal());

        // The shop shows car 1, which the player's coins buy; then the player quits.
        CarShop shop = UIManager.GetUI<CarShop>(false);
        Assert.Equal(1, shop.car.ID);
        shop.modify.OnBuy();
        Assert.True(Save.GetCarData().IsOwn(1));
        Application.Quit();
        GameRun.Wait(0.1f);
    }

    // The same save folder: the game starts again into the main menu with car 1 shown.
    static void StartedAgain()
    {
        Program.MakeBootScene();
        Assert.True(GameRun.Until(() => UIChange.loading == null && UIChange.instance.Cur != null && UIChange.instance.Cur.name == "Main"));
        Assert.Equal("追风", UIManager.GetUI<UIMain>(false).intro.lbName.text);
        Assert.True(GameRun.Until(() => CarSwitch.instance.loadedCars.ContainsKey(1) && CarSwitch.instance.curModel == CarSwitch.instance.loadedCars[1], 5));
    }
}
