/*
 * Each fact runs in its own isolated copy of the game and starts from the returning player's main
 * menu, which it leaves through UIMain's navigation methods. It then uses Shown to wait until each
 * screen's fade-in is over before acting. Two modes are covered: the endless run and the contest,
 * whose two entries (diamond and coin) are both reached through EnterContest. RaceAContest adds
 * the wait for the race clock, and UseTodaysFreeEntry spends the day's free entry beforehand so
 * that the paid path is taken. The asserts read rewards and scores from the save objects after the
 * screens have settled, and a last test buys an item from the contest shop with honour coins.
 */
using System;
using UnityEngine;
using Xunit;
using static GameRun;

[Collection("game")]
public class ModesTests
{
    [Fact]
    public void AnEndlessRunEndsWhenTheOilRunsOutAndSavesTheBestScore() { GameRun.Isolated(EndlessRun); }

    static void EndlessRun()
    {
        GameRun.BootToMainMenu();
        UIManager.GetUI<UIMain>(false).NaviToInfinite();
        Assert.True(Shown<UIUnlimit>());
        UIManager.GetUI<UIUnlimit>(false).OnPlay();
        Assert.True(Shown<UIReady>());
        UIManager.GetUI<UIReady>(false).PlayGame();
        Assert.True(GameRun.Until(() => UIManager.GetUI<UIGame>(false) != null && UIManager.GetUI<UIGame>(false).InShowing(), 30));
        // 3001 is the level the endless mode starts.
        Assert.Equal(3001, GKManager.CurGKObject().gkId);

        GameRun.Wait(10);  // past the start countdown, which clears the score
        RaceTests.DriveToTheFinish(50f, 60, 1500);
        // The oil burns down, the revive offer runs out, and the settle screen shows.
        Assert.True(GameRun.Until(() => UIManager.GetUI<UnlimitSettle>(false) != null && UIManager.GetUI<UnlimitSettle>(false).gameObject.activeInHierarchy, 300));
        // The score is read only once the settle screen is up, when the run is over.
        int score = UnlimitScore.instance.raceScore;
        Assert.True(score >= 1500);

        // Logged captures what the game writes to the console while the settle screen is closed,
        // and that text must contain no exception.
        Assert.DoesNotContain("Exception:", GameRun.Logged(() =>
        {
            UIManager.GetUI<UnlimitSettle>(false).OnOk();
            Assert.True(GameRun.Until(() => UIChange.instance.Cur.name == "Unlimit" && UIManager.GetUI<UIUnlimit>(false).InShowing(), 30));
        }));
        // The run's score becomes the best score, both in the network data and in the saved
        // endless ranking.
        Assert.Equal(score, Save.GetNetData().GetMyScoreInfo().score);
        Assert.Equal(score, Save.GetUnlimitRankSave().myUnlimitRankInfo.score);
        Assert.Null(GKManager.CurGKObject());
    }

    [Fact]
    public void ContestEntryUsesTheDailyFreeEntryAndReachesTheMatch() { GameRun.Isolated(FreeEntry); }

    static void FreeEntry()
    {
        GameRun.BootToMainMenu();
        // The diamond entry, while the day's free diamond entry is still unused.
        EnterContest(j => j.diamond);

        Assert.True(Shown<JinJiMatch>());
        Assert.True(GameRun.Until(() => GKManager.CurGKObject() != null, 5));
        Assert.Equal(3002, GKManager.CurGKObject().gkId);
        // The free entry is spent, and the start save's 100 diamonds are left untouched.
        Assert.Equal(0, Save.GetContestSave().GetFreeCount(MoneyType.Diamond));
        Assert.Equal(100, Save.GetPackData().DiamondCount);
        Assert.NotNull(ContestGlobal.Instance.GetEnemy());
    }

    [Fact]
    public void ContestEntryWithoutFreeEntriesChargesHalfTheCoinCostAtTheMatch() { GameRun.Isolated(PaidEntry); }

    static void PaidEntry()
    {
        GameRun.BootToMainMenu();
        // With the free coin entry spent, the coin entry has to be paid for.
        UseTodaysFreeEntry(MoneyType.Coin);
        int coins = Save.GetPackData().CoinCount;
        EnterContest(j => j.coin);

        Assert.True(Shown<JinJiMatch>());
        // 250 coins are taken by the time the match screen shows.
        Assert.Equal(coins - 250, Save.GetPackData().CoinCount);
    }

    [Fact]
    public void ContestEntryIsRefusedWhenThePlayerCannotPay() { GameRun.Isolated(EntryRefused); }

    static void EntryRefused()
    {
        GameRun.BootToMainMenu();
        UseTodaysFreeEntry(MoneyType.Diamond);
        // 5 diamonds, too few for the diamond entry, and no free entry is left.
        Save.GetPackData().DiamondCount = 5;
        UIManager.GetUI<UIMain>(false).NaviToJinJi();
        Assert.True(Shown<UIJinJi>());
        UICamera.Click(UIManager.GetUI<UIJinJi>(false).diamond.btnPlay.gameObject);
        GameRun.Wait(1);

        // The refused entry stays on the contest screen and charges nothing.
        Assert.Equal("JinJi", UIChange.instance.Cur.name);
        Assert.Equal(5, Save.GetPackData().DiamondCount);
    }

    [Fact]
    public void AContestRaceFinishedFirstPaysHonourCoinsAndGold() { GameRun.Isolated(ContestWon); }

    static void ContestWon()
    {
        RaceAContest();
        PackData pack = Save.GetPackData();
        int coins = pack.CoinCount;
        int honour = pack.honorCoin;

        // The rival sets off on its own; the player drives past it to the finish line.
        RaceTests.DriveToTheFinish(100f, 30);
        // The player is placed first.
        Assert.Equal(1, NPCManager.GetRanking());
        // The result is settled behind a 3-second "connecting" wait.
        Assert.True(GameRun.Until(() => UIManager.GetUI<JinJiSettle>(false) != null && UIManager.GetUI<JinJiSettle>(false).InShowing(), 10));
        Assert.Equal(honour + 10, pack.honorCoin);
        // A win pays 10 honour coins and 500 coins and counts one win.
        Assert.Equal(coins + 500, pack.CoinCount);
        Assert.Equal(1, Save.GetContestSave().GetWinCount());

        UIManager.GetUI<JinJiSettle>(false).OnOk();
        Assert.True(GameRun.Until(() => UIChange.instance.Cur.name == "JinJi" && UIManager.GetUI<UIJinJi>(false).InShowing(), 30));
        Assert.Null(GKManager.CurGKObject());
        // Leaving the result does not pay the honour coins a second time.
        Assert.Equal(honour + 10, pack.honorCoin);
    }

    [Fact]
    public void AContestRaceTheRivalFinishesFirstIsLostAndPaysTheLosersShare() { GameRun.Isolated(ContestLost); }

    static void ContestLost()
    {
        RaceAContest();
        PackData pack = Save.GetPackData();
        int coins = pack.CoinCount;
        int honour = pack.honorCoin;

        // A close loss: the player waits short of the line for the rival to pass the end, then reaches
        // the line as the rival's once-a-second finish check comes round: the race is settled once.
        RaceTests.DriveToTheFinish(100f, 30, 990);
        NPCActorEvent rival = UnityEngine.Object.FindObjectOfType<NPCActorEvent>();
        // Runs frames until the rival's position has reached 1000.
        Assert.True(GameRun.Until(() => rival.npcObject.GetPosition() >= 1000, 150));
        foreach (PropObject prop in GameObject.Find("PropBirthMgr").GetComponentsInChildren<PropObject>())
            if (prop.Type == PickUpHandleType.FinishLine) PlayerManager.GetPlayer().CarBody.SendMessage("OnCollisionEnter", new Collision(prop.gameObject));
        // Calls the rival's finish check at once, so the rival's finish and the player's are
        // checked in the same frame.
        rival.CheckDistance();
        Assert.True(GameRun.Until(() => UIManager.GetUI<JinJiSettle>(false) != null && UIManager.GetUI<JinJiSettle>(false).InShowing(), 10));
        // Runs five more seconds, so that a second settlement would have time to add its rewards.
        GameRun.Wait(5);
        // A loss pays 2 honour coins and 100 coins and counts no win.
        Assert.Equal(honour + 2, pack.honorCoin);
        Assert.Equal(coins + 100, pack.CoinCount);
        Assert.Equal(0, Save.GetContestSave().GetWinCount());
    }

    static void UseTodaysFreeEntry(MoneyType type)
    {
        // The first read of the day hands out the day's free entries.
        Save.GetContestSave().GetFreeCount(type);
        // Spends one of that day's free entries.
        Save.GetContestSave().MinusFreeCount(type);
    }

    // A returning player's contest race through the diamond entry, run until the race clock starts.
    static void RaceAContest()
    {
        GameRun.BootToMainMenu();
        EnterContest(j => j.diamond);
        Assert.True(GameRun.Until(() => UIManager.GetUI<UIGame>(false) != null && UIManager.GetUI<UIGame>(false).InShowing() && UIManager.GetUI<UIGame>(false).goal.timing.isPlaying, 40));
    }

    static void EnterContest(Func<UIJinJi, JinJiEntry> entry)
    {
        UIManager.GetUI<UIMain>(false).NaviToJinJi();
        Assert.True(Shown<UIJinJi>());
        // The selector picks which entry's play button is clicked, the diamond one or the coin
        // one.
        UICamera.Click(entry(UIManager.GetUI<UIJinJi>(false)).btnPlay.gameObject);
        Assert.True(Shown<UIReady>());
        UIManager.GetUI<UIReady>(false).PlayGame();
    }

    [Fact]
    public void HonourCoinsBuyAContestShopItem() { GameRun.Isolated(ShopBuy); }

    static void ShopBuy()
    {
        GameRun.BootToMainMenu();
        // 15 honour coins: enough for one item of this shop, but not for two.
        Save.GetPackData().honorCoin = 15;
        int props = Save.GetPackData().GetProp(1001).count;
        UIManager.GetUI<UIMain>(false).NaviToJinJi();
        Assert.True(Shown<UIJinJi>());
        // The local rank: a new player's is 200.
        ContestBillboard board = UIManager.GetUI<UIJinJi>(false).GetComponentInChildren<ContestBillboard>();
        Assert.Equal("200", board.myRank.text);
        UICamera.Click(UIManager.GetUI<UIJinJi>(false).enterShop.gameObject);
        Assert.True(Shown<JinJiShop>());
        JinJiShop shop = UIManager.GetUI<JinJiShop>(false);
        // A tap on an item buys it with honour coins.
        UIStoreItem item = shop.store.grid.transform.Find("104").GetComponent<JinJiCosum>();

        UICamera.Click(item.button.gameObject);
        // Item 104 costs 10 honour coins (15 to 5) and gives one prop 1001; the shop's label shows
        // the new balance.
        Assert.Equal(5, Save.GetPackData().honorCoin);
        Assert.Equal(props + 1, Save.GetPackData().GetProp(1001).count);
        Assert.Equal("5", shop.scoreLabel.text);

        // Not enough honour coins left for a second one.
        UICamera.Click(item.button.gameObject);
        Assert.Equal(5, Save.GetPackData().honorCoin);
        Assert.Equal(props + 1, Save.GetPackData().GetProp(1001).count);
        // The second tap is refused, and the refusal shows in the notify label.
        Assert.Equal("兑换的荣誉币不够!", GameObject.Find("UI Root/UIControl(Clone)/Notify/Content").GetComponent<UILabel>().text);

        Back("JinJi");
        Back("Main");
        Assert.True(Showing<UIMain>());
    }
}
