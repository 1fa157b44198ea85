using UnityEngine;
using Xunit;
using static GameRun;

// Job 25: cars and drivers locked behind a level (Car.Unlock / TechGirl.Unlock "2:1,3": the map's
// level 1-3, 4019, passed). Car 11 and driver 1003 are the locked rows.
[Collection("game")]
public class LocksTests
{
    const string LockTip = "完成闯关模式1-3后解锁";

    // Level 1-3 (4019) won from the map: driven to the finish, then "Continue"; the level-end offer of
    // the default sale rules (type 11: GiftPopData PopType 2, store item 19) pops and is declined.
    static UIMap WinLevel13()
    {
        UIChange.instance.ChangeTo("Chapters");
        UIMap map = UIManager.GetUI<UIMap>(true);
        Assert.True(GameRun.Until(() => map.InShowing() && map.chapterDetail[4019] != null, 10));
        Wait(1f);
        UICamera.Click(map.chapterDetail[4019].gameObject);
        Assert.True(GameRun.Until(() => UIManager.GetUI<UIReady>(false) != null && UIManager.GetUI<UIReady>(false).InShowing(), 10));
        RaceTests.StartRace();
        RaceTests.DriveToTheFinish(50f, 30);
        UIBase success = null;
        Assert.True(GameRun.Until(() => (success = UIManager.GetUIObject("UISettleSuccess", false)) != null && success.InShowing(), 10));
        UICamera.Click(((UISettleSuccess)success).btnContinue.gameObject);
        UIBagPopupDetail offer = null;
        Assert.True(GameRun.Until(() => (offer = UIManager.GetUI<UIBagPopupDetail>(false)) != null && offer.InShowing(), 10));
        Assert.Equal("闯关礼包", offer.m_Title.text);
        UICamera.Click(offer.CancleBtn.gameObject);
        return map;
    }

    static GirlGrid OpenDriversAt(int id)
    {
        UIManager.GetUI<UIMain>(false).NaviToGirls();
        UITechGirl screen = null;
        Assert.True(GameRun.Until(() => UIManager.GetUI<UITechGirl>(false) != null && (screen = UIManager.GetUI<UITechGirl>(false)).InShowing() && screen.grid.transform.Find(id.ToString()) != null, 10f));
        Wait(1f);
        return screen.grid.transform.Find(id.ToString()).GetComponent<GirlGrid>();
    }

    // ---- job 25: a locked car is not sold until its level is won ----

    [Fact]
    public void ALockedCarIsUnlockedOnlyByWinningItsLevel() { GameRun.Isolated(LockedCar); }

    static void LockedCar()
    {
        GameRun.BootToMainMenu();
        Save.GetPackData().CoinCount = 8000;
        CarShop shop = OpenCarShopAt(11);
        Assert.True(shop.modify.lockS.isVisible);

        // "Buy" on a locked car tells where it comes from and sells nothing.
        shop.modify.OnBuy();
        Wait(0.5f);
        Assert.True(Showing<UIDialog>());
        Assert.Equal(LockTip, UIManager.GetUI<UIDialog>(false).lbMsg.text);
        Assert.False(Save.GetCarData().IsOwn(11));
        Assert.Equal(8000, Save.GetPackData().CoinCount);
        UICamera.Click(UIManager.GetUI<UIDialog>(false).btnYes.gameObject);

        // Level 1-3 won on the map.
        UIMap map = WinLevel13();
        Assert.True(GameRun.Until(() => UIChange.instance.Cur != null && UIChange.instance.Cur.name == "Chapters" && map.InShowing(), 20));

        // Buying an unlocked car is GarageTests.BuyACoinCar.
        shop = OpenCarShopAt(11);
        Assert.False(shop.modify.lockS.isVisible);
    }

    // ---- job 25: drivers ----

    [Fact]
    public void ALockedDriverShowsWhereHeIsUnlockedInsteadOfARecruitButton() { GameRun.Isolated(LockedDriver); }

    static void LockedDriver()
    {
        GameRun.BootToMainMenu();
        GirlGrid girl = OpenDriversAt(1003);
        Assert.True(girl.lockGo.activeSelf);
        Assert.Equal(3, girl.btnRecruitOrUpgrade.state);

        UICamera.Click(girl.gameObject);
        Wait(0.5f);

        Assert.True(Showing<UIDialog>());
        Assert.Equal(LockTip, UIManager.GetUI<UIDialog>(false).lbMsg.text);
        Assert.Null(Save.GetGirlData().FindOwn(1003));
    }

    [Fact]
    public void ADriverWhoseLevelIsPassedInTheSaveIsOfferedForRecruiting() { GameRun.Isolated(UnlockedDriver); }

    static void UnlockedDriver()
    {
        GameRun.Boot(() =>
        {
            PlayerPrefs.SetInt("SaveVersion", 3);
            PlayerPrefs.SetInt("video", 1);
            PlayerPrefs.SetString("GKData", "{\"f\":0,\"c\":0,\"g\":{\"4010\":{\"a\":1,\"g\":1},\"4011\":{\"a\":1,\"g\":1},\"4019\":{\"a\":1,\"g\":1},\"4020\":{\"a\":1,\"g\":-1}}}");
            PlayerPrefs.Save();
        });
        Assert.True(GameRun.Until(() => UIChange.loading == null && UIChange.instance.Cur != null && UIChange.instance.Cur.name == "Main"));
        GirlGrid girl = OpenDriversAt(1003);
        Assert.False(girl.lockGo.activeSelf);
        // Recruiting itself is ShopTests.DriverRecruitAndUpgrade.
        Assert.Equal(1, girl.btnRecruitOrUpgrade.state);
    }

    // ---- job 24: the trial car (story 7010, GKEnd: a player owning car 11 who wins 1-3 is offered a
    // trial of car 9 when leaving the result; CarPromotePopup is on prefab path UI/Result) ----

    [Fact]
    public void TheTrialCarIsRacedButNotKept() { GameRun.Isolated(TrialCar); }

    static void TrialCar()
    {
        GameRun.Boot(() =>
        {
            PlayerPrefs.SetInt("SaveVersion", 3);
            PlayerPrefs.SetInt("video", 1);
            PlayerPrefs.SetString("GKData", "{\"f\":0,\"c\":0,\"g\":{\"4010\":{\"a\":1,\"g\":1},\"4011\":{\"a\":1,\"g\":1},\"4019\":{\"a\":1,\"g\":-1}}}");
            PlayerPrefs.SetString("CarSave", "{\"unlockedFuncs\":[],\"frags\":{},\"owns\":{\"7\":{\"status\":true,\"pjs\":[null,null,null,null],\"improves\":{},\"id\":7,\"lv\":1},\"11\":{\"status\":true,\"pjs\":[null,null,null,null],\"improves\":{},\"id\":11,\"lv\":1}},\"selected\":7,\"ownCount\":2}");
            PlayerPrefs.Save();
        });
        Assert.True(GameRun.Until(() => UIChange.loading == null && UIChange.instance.Cur != null && UIChange.instance.Cur.name == "Main"));
        WinLevel13();

        CarPromotePopup popup = null;
        Assert.True(GameRun.Until(() => (popup = UIManager.GetUI<CarPromotePopup>(false)) != null && popup.InShowing(), 40));
        Assert.True(StoryManager.isRunningTheStory(7010));

        // "Try it": the level starts again with car 9, which the player does not own.
        popup.OnTrial();
        Assert.True(GameRun.Until(() => GKManager.CurGKObject() != null && PlayerManager.GetPlayer() != null && PlayerManager.GetPlayer().CarBody != null && UIManager.GetUI<UIGame>(true).goal.timing.isPlaying, 40));
        Assert.Equal(4019, GKManager.CurGKObject().gkId);
        Assert.Equal(100109, PlayerInfo.carModelId);
        Assert.False(Save.GetCarData().IsOwn(9));
        RaceTests.DriveToTheFinish(50f, 30);

        // The result offers car 9 for sale; closing the offer ends the story, and the car is not kept.
        Assert.True(GameRun.Until(() => popup.InShowing() && popup.sureBtn.state == (int)CarPromoteType.Sale, 20));
        UICamera.Click(popup.closeBtn.gameObject);
        Assert.True(GameRun.Until(() => !StoryManager.isRunningTheStory(7010), 5));
        Assert.False(Save.GetCarData().IsOwn(9));
        Assert.Equal(7, Save.GetCarData().selected);
    }
}
