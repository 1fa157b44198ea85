using UnityEngine;
using Xunit;

// Job 1: a story level played from the chapter map, through the loading screen into the race and
// out to its result; the in-race pause menu.
[Collection("game")]
public class RaceTests
{
    // Main menu -> "Chapters" -> the level's node -> "Ready".
    internal static void PickLevel(int id)
    {
        GameRun.BootToMainMenu();
        PickOnMap(id);
    }

    internal static void PickOnMap(int id)
    {
        UIManager.GetUI<UIMain>(false).NaviToMap();
        UIMap map = UIManager.GetUI<UIMap>(true);
        Assert.True(GameRun.Until(() => map.InShowing() && map.chapterDetail[id] != null, 10));
        // The screen change fades in before the map takes a touch.
        GameRun.Wait(1);
        UICamera.Click(map.chapterDetail[id].gameObject);
        Assert.True(GameRun.Until(() => UIManager.GetUI<UIReady>(false) != null && UIManager.GetUI<UIReady>(false).InShowing(), 10));
        Assert.Equal(id, RaceLevel.Need.id);
    }

    // "Ready" -> play: the level's loading screen enters the race by itself once its bar is full,
    // and the race begins after the ready-go count.
    internal static void StartRace()
    {
        UIManager.GetUI<UIReady>(true).PlayGame();
        Assert.True(GameRun.Until(() => UIChange.loading is UILoadingGK && UIChange.loading.InShowing(), 5));
        Assert.True(GameRun.Until(() => !UIChange.loading.InShowing() && UIManager.GetUI<UIGame>(true).InShowing(), 30));
        Assert.True(GameRun.Until(() => UIManager.GetUI<UIGame>(true).goal.timing.isPlaying, 10));
    }

    [Fact]
    public void TimedLevelFromTheMapRunsOutOfTimeToTheFailResult() { GameRun.Isolated(TimedLevelFails); }

    static void TimedLevelFails()
    {
        PickLevel(4019);
        StartRace();
        Assert.Equal(4019, GKManager.CurGKObject().gkId);
        Transform car = PlayerManager.GetPlayer().CarBody.transform;
        float startZ = car.position.z;

        // 60 seconds to the finish line: the countdown ends, the revive offer is declined.
        UIRevive revive = UIManager.GetUI<UIRevive>(true);
        Assert.True(GameRun.Until(() => revive.InShowing(), 70));
        Assert.True(car.position.z > startZ + 100);
        // The reason: the metres still to go (GKMsg 4, the level's GKType).
        Assert.Matches("^距离终点还差[1-9][0-9]*米$", revive.lbReason.text);
        revive.OnNo();

        Assert.True(GameRun.Until(() => UIManager.GetUIObject("UISettleFail", false) != null && UIManager.GetUIObject("UISettleFail", false).InShowing(), 10));
        UIBase fail = UIManager.GetUIObject("UISettleFail", false);
        Assert.Equal(revive.lbReason.text, ((UILabel)fail.GetType().GetField("lbReason").GetValue(fail)).text);
        Assert.Equal(1, Save.GetGKData().GetGKFailCount());
        Assert.Equal(GKRewardLevel.notPass, GKManager.GetGKObject(4019).MaxRLevel);
        Assert.False(GKManager.GetGKObject(4020).active);
    }

    // The stand-in has no physics: the test sends what the car's collider would meet as it drives on
    // at the given speed: each road mark it passes (a trigger), then the finish line's prop at the
    // level's end (a collision), or up to the given distance on a road with no end.
    internal static void DriveToTheFinish(float speed, float seconds, float to = 0)
    {
        GameObject body = PlayerManager.GetPlayer().CarBody;
        float end = to > 0 ? to : GKManager.CurGKObject().sceneEnd;
        float driven = 0, passed = -1;
        Assert.True(GameRun.Until(() =>
        {
            driven += speed * FrameLoop.Step;
            System.Collections.Generic.List<ScenePoint> marks = new System.Collections.Generic.List<ScenePoint>(GameObject.Find("SceneRoot").GetComponentsInChildren<ScenePoint>());
            marks.Sort((a, b) => a.RoadLen.CompareTo(b.RoadLen));
            foreach (ScenePoint mark in marks)
            {
                if (mark.RoadLen > passed && mark.RoadLen <= driven)
                {
                    body.SendMessage("OnTriggerEnter", mark.collider);
                    passed = mark.RoadLen;
                }
            }
            if (driven < end) return false;
            if (to > 0) return true;
            foreach (PropObject prop in GameObject.Find("PropBirthMgr").GetComponentsInChildren<PropObject>())
            {
                if (prop.Type != PickUpHandleType.FinishLine) continue;
                body.SendMessage("OnCollisionEnter", new Collision(prop.gameObject));
                return true;
            }
            return false;
        }, seconds));
    }

    [Fact]
    public void TimedLevelDrivenToTheFinishInTimeWinsTheGoldCupAndUnlocksTheNextLevel() { GameRun.Isolated(TimedLevelWon); }

    static void TimedLevelWon()
    {
        PickLevel(4019);
        // Driver 1001, picked on the ready screen's driver tab, rides along: her skill button shows.
        Save.GetGirlData().Own(1001);
        EquipTabWindow tabs = UIManager.GetUI<UIReady>(false).tabs;
        UICamera.Click(tabs.girl.tab.gameObject);
        UICamera.Click(System.Array.Find(tabs.girl.GetComponentsInChildren<ReadyGirlGrid>(), g => g.id == 1001).gameObject);
        Assert.Equal(1001, Save.GetGirlData().selected);
        StartRace();
        Assert.True(UIManager.GetUI<UIGame>(false).operateM.techBtn.gameObject.activeInHierarchy);

        // The level's opening CG (story 7020) plays, then the chase camera follows the car to the
        // finish: 1000 m at 50 m/s, the finish in 20 of the 60 seconds, within the gold time (40).
        // Nothing in the race logs an exception, coins included.
        Assert.DoesNotContain("Exception:", GameRun.Logged(() =>
        {
            Assert.True(GameRun.Until(() => Save.GetStoryData().GetFinishCount(7020) == 1, 10f));
            DriveToTheFinish(50f, 30);
        }));
        Assert.True(PlayerManager.GetPlayer().GetPosition() >= 1000);
        Assert.InRange(Camera.main.transform.position.z, PlayerManager.GetPlayer().CarBody.transform.position.z - 20, PlayerManager.GetPlayer().CarBody.transform.position.z);
        UIBase success = null;
        Assert.True(GameRun.Until(() => (success = UIManager.GetUIObject("UISettleSuccess", false)) != null && success.InShowing(), 10));
        Assert.Equal(GKRewardLevel.gold, Save.GetGKData().GetSaveData(4019).GetGKRLevel());
        Assert.Equal("20秒", ((UISettleSuccess)success).lbResult.text);
        Assert.True(Save.GetGKData().GetSaveData(4020).GetActive());
        // The gold cup lights all 3 stars.
        Assert.Equal(3, System.Array.FindAll(((UISettleSuccess)success).cup.GetComponentsInChildren<UISprite>(true), s => s.color == Color.white).Length);
        Assert.Equal(0, Save.GetGKData().GetGKFailCount());

        // "Continue" goes to the map, where the next level now opens "Ready".
        UICamera.Click(((UISettleSuccess)success).btnContinue.gameObject);
        UIMap map = UIManager.GetUI<UIMap>(true);
        Assert.True(GameRun.Until(() => UIChange.instance.Cur != null && UIChange.instance.Cur.name == "Chapters" && map.InShowing() && map.chapterDetail[4020] != null, 20));
        Assert.Null(GKManager.CurGKObject());
        GameRun.Wait(1);
        UICamera.Click(map.chapterDetail[4020].gameObject);
        Assert.True(GameRun.Until(() => UIManager.GetUI<UIReady>(false) != null && UIManager.GetUI<UIReady>(false).InShowing(), 10));
        Assert.Equal(4020, RaceLevel.Need.id);
        // The save on the device holds the cup and the unlock.
        GKData saved = JsonManager.StringToObject<GKData>(PlayerPrefs.GetString("GKData"));
        Assert.Equal(GKRewardLevel.gold, saved.g["4019"].g);
        Assert.Equal(1, saved.g["4020"].a);

        GameRun.Wait(1);
        UIManager.GetUI<UIReady>(false).ShowCarShop();
        Assert.True(GameRun.Until(() => UIChange.instance.Cur.name == "CarShop" && UIManager.GetUI<CarShop>(false) != null && UIManager.GetUI<CarShop>(false).InShowing(), 5));
    }

    [Fact]
    public void RevivePaidWithDiamondsGivesMoreTimeAndTheRaceGoesOn() { GameRun.Isolated(RevivePaid); }

    static void RevivePaid()
    {
        PickLevel(4019);
        PackData pack = Save.GetPackData();
        pack.DiamondCount = 100;
        StartRace();

        UIRevive revive = UIManager.GetUI<UIRevive>(true);
        Assert.True(GameRun.Until(() => revive.InShowing(), 70));
        revive.OnYes();

        // ReviveGroup 1: 10 diamonds for 10 more seconds.
        Assert.Equal(90, pack.DiamondCount);
        Assert.True(GameRun.Until(() => !revive.InShowing(), 2));
        float left = GKTime.CurTime();
        Assert.InRange(left, 8f, 10f);
        Assert.NotNull(GKManager.CurGKObject());
        GameRun.Wait(3);
        Assert.True(GKTime.CurTime() < left);
        Assert.False(UIManager.GetUIObject("UISettleFail", false) != null && UIManager.GetUIObject("UISettleFail", false).InShowing());
    }

    [Fact]
    public void LockedLevelOnTheMapDoesNotOpenReady() { GameRun.Isolated(LockedLevel); }

    static void LockedLevel()
    {
        GameRun.BootToMainMenu();
        UIManager.GetUI<UIMain>(false).NaviToMap();
        UIMap map = UIManager.GetUI<UIMap>(true);
        Assert.True(GameRun.Until(() => map.InShowing() && map.chapterDetail[4020] != null, 10));
        GameRun.Wait(1);
        Assert.False(GKManager.GetGKObject(4020).active);

        UICamera.Click(map.chapterDetail[4020].gameObject);
        GameRun.Wait(2);

        Assert.Equal("Chapters", UIChange.instance.Cur.name);
        Assert.NotEqual(4020, Save.GetMapData().playingLevel);
        GameRun.Back("Main");
        Assert.False(map.InShowing());
    }

    [Fact]
    public void QuittingARaceFromThePauseMenuGoesBackToTheMap() { GameRun.Isolated(QuitFromPause); }

    static void QuitFromPause()
    {
        PickLevel(4019);
        StartRace();
        // Chapter 1 shows level 3 as stage 01, again after a restart from the pause menu.
        Assert.Equal("01", ((UILoadingGK)UIChange.loading).lbSeq.text);
        PauseMenu pause = UIManager.GetUI<PauseMenu>(true);
        Assert.DoesNotContain("Exception:", GameRun.Logged(() =>
        {
            UIManager.GetUI<UIGame>(true).ShowPauseMenu();
            Assert.True(GameRun.Until(() => pause.InShowing(), 5));
            UICamera.Click(pause.btnRestart.gameObject);
            Assert.True(GameRun.Until(() => UIChange.loading is UILoadingGK && UIChange.loading.InShowing(), 5));
            Assert.Equal("01", ((UILoadingGK)UIChange.loading).lbSeq.text);
            Assert.True(GameRun.Until(() => !UIChange.loading.InShowing() && UIManager.GetUI<UIGame>(true).goal.timing.isPlaying, 40));

            UIManager.GetUI<UIGame>(true).ShowPauseMenu();
            pause = UIManager.GetUI<PauseMenu>(true);
            Assert.True(GameRun.Until(() => pause.InShowing(), 5));
            Assert.Equal(0f, Time.timeScale);
            UICamera.Click(pause.btnQuit.gameObject);
            Assert.True(GameRun.Until(() => UIChange.instance.Cur != null && UIChange.instance.Cur.name == "Chapters" && UIManager.GetUI<UIMap>(true).InShowing(), 20));
        }));
        Assert.False(UIManager.GetUI<UIGame>(true).InShowing());
        Assert.Null(GKManager.CurGKObject());
        Assert.Equal(GKRewardLevel.notPass, GKManager.GetGKObject(4019).MaxRLevel);
    }

    // A nitro boost paused and resumed, as a story's pause step does (ActPause), drains its meter again.
    [Fact]
    public void NitroBoostPausedAndResumedDrainsItsMeter() { GameRun.Isolated(NitroAcrossPause); }

    static void NitroAcrossPause()
    {
        PickLevel(4019);
        StartRace();
        NitrogenMgr nitro = NitrogenMgr.Instance;
        nitro.AddNitrous(nitro.GetMaxNitrous());
        // The nitro button's tap with a usable meter (DanQiBtn.UseBuff).
        nitro.Apply();
        Assert.True(nitro.GetIsNitrogen());

        GKManager.GKPause(true);
        GameRun.Wait(1);
        GKManager.GKPause(false);
        float left = nitro.GetCurNitrous();
        GameRun.Wait(2);
        Assert.True(nitro.GetCurNitrous() < left);
    }

    // A player who has passed chapter 1 and reached the battle level 4101 (chapter 2).
    static void BootInChapterTwo()
    {
        GameRun.Boot(() =>
        {
            PlayerPrefs.SetInt("SaveVersion", 3);
            PlayerPrefs.SetInt("video", 1);
            PlayerPrefs.SetString("GKData", "{\"f\":0,\"c\":0,\"g\":{\"4010\":{\"a\":1,\"g\":1},\"4011\":{\"a\":1,\"g\":1},\"4019\":{\"a\":1,\"g\":1},\"4020\":{\"a\":1,\"g\":1},\"4101\":{\"a\":1,\"g\":-1}}}");
            PlayerPrefs.Save();
        });
        Assert.True(GameRun.Until(() => UIChange.loading == null && UIChange.instance.Cur != null && UIChange.instance.Cur.name == "Main"));
    }

    [Fact]
    public void BattleLevelSendsItsWavesAndTheBossRaisesItsEvents() { GameRun.Isolated(BattleWaves); }

    static void BattleWaves()
    {
        BootInChapterTwo();
        System.Collections.Generic.List<string> bossEvents = new System.Collections.Generic.List<string>();
        foreach (string name in new[] { "OnReady", "OnSetData", "OnEnterFinish" })
        {
            string posted = name;
            BossEventNotificationCenter.GetInstance().AddEventHandler(posted, (sender, e) => bossEvents.Add(posted));
        }
        Assert.True(WeaponManager.Instance.UnlockWeapon(CarLevel.B));
        PickOnMap(4101);
        Assert.True(RaceLevel.Need.isBattle);
        // The ready screen's weapon tab opens by its toggle; the weapon picked there is equipped.
        EquipTabWindow tabs = UIManager.GetUI<UIReady>(false).tabs;
        UICamera.Click(tabs.weapon.tab.gameObject);
        Assert.True(tabs.weapon.gameObject.activeInHierarchy);
        Assert.False(tabs.car.gameObject.activeSelf);
        UICamera.Click(System.Array.Find(tabs.weapon.GetComponentsInChildren<ReadyWeaponGrid>(), g => g.id == 1003).gameObject);
        Assert.Equal(1003, Save.GetWeaponSaveData().CurrentId);
        StartRace();

        Assert.True(GKManager.InWar);

        // Wave 11: one mech; when it has gone, the boss wave 12.
        Assert.True(GameRun.Until(() => MonsterMgr.Instance.GetMonster(1) != null, 5));
        // Wave 11 has no random lanes: its first column comes in lane 0.
        Assert.Equal(SceneDispose.LanePointList[0], MonsterMgr.Instance.GetMonster(1).gameObject.transform.localPosition.x);
        Assert.Empty(bossEvents);
        Assert.True(GameRun.Until(() => bossEvents.Contains("OnEnterFinish"), 40));
        Assert.Equal(new[] { "OnReady", "OnSetData", "OnEnterFinish" }, bossEvents.GetRange(0, 3));
        Assert.NotNull(MonsterMgr.Instance.GetMonster(2));
    }
}
