/*
 * Drives the endless mode through its menus and into a run, checking the pre-race prop shop, the
 * paid revive and the last-sprint offer against the saved PackData and the open windows. Each
 * [Fact] hands a static body to GameRun.Isolated, and every body boots to the main menu and opens
 * the endless screen with NaviToInfinite before anything else. StartRun, Product and Up are shared
 * by the bodies: StartRun needs the endless screen already shown, and Product reads that screen's
 * prop grid. The "game" collection keeps these tests from running in parallel with the others in
 * it.
 */
using System;
using UnityEngine;
using Xunit;
using static GameRun;

[Collection("game")]
public class EndlessTests
{
    [Fact]
    public void BuyingAPreRacePropTakesTheCoinsAndTheRunStartsWithItsSprint() { GameRun.Isolated(BuyProp); }

    /// <summary>
    /// Prop 1001 costs 100 coins: one buy lowers CoinCount by exactly 100 and raises the count and
    /// the owned label by one. Accepting the sprint at the run's start then spends it, so the count
    /// returns to its value before the buy.
    /// </summary>
    static void BuyProp()
    {
        GameRun.BootToMainMenu();
        PackData pack = Save.GetPackData();
        int coins = pack.CoinCount;
        int owned = pack.GetProp(1001).count;
        UIManager.GetUI<UIMain>(false).NaviToInfinite();
        Assert.True(Shown<UIUnlimit>());
        PropProduct product = Product(1001);

        // The buy button is found by name under the product's first child.
        UICamera.Click(product.transform.GetChild(0).FindChild("BtnBuy").gameObject);
        Assert.Equal(coins - 100, pack.CoinCount);
        Assert.Equal(owned + 1, pack.GetProp(1001).count);
        // The label is read right after the click, so the shop must refresh it within the same
        // call.
        Assert.Equal((owned + 1).ToString(), product.lbOwns.text);

        // Ticked for use, the prop offers its sprint at the start of the run.
        product.toggle.value = true;
        Assert.True(pack.GetProp(1001).isAutoUsing);
        StartRun();
        // UIRush must both exist and be showing; GetUI(false) can give null before the window is
        // made.
        Assert.True(GameRun.Until(() => UIManager.GetUI<UIRush>(false) != null && UIManager.GetUI<UIRush>(false).InShowing(), 20));
        UIManager.GetUI<UIRush>(false).OnYes();
        Assert.Equal(owned, pack.GetProp(1001).count);
    }

    [Fact]
    public void APreRacePropIsNotGivenWhenTheCoinsAreShort() { GameRun.Isolated(BuyPropShort); }

    /// <summary>
    /// 99 coins must be too few for prop 1002: the click may change nothing, and the expected 0
    /// means a fresh boot owns none of it.
    /// </summary>
    static void BuyPropShort()
    {
        GameRun.BootToMainMenu();
        PackData pack = Save.GetPackData();
        pack.CoinCount = 99;
        UIManager.GetUI<UIMain>(false).NaviToInfinite();
        Assert.True(Shown<UIUnlimit>());
        PropProduct product = Product(1002);

        UICamera.Click(product.transform.GetChild(0).FindChild("BtnBuy").gameObject);
        Assert.Equal(99, pack.CoinCount);
        Assert.Equal(0, pack.GetProp(1002).count);
        Assert.Equal("0", product.lbOwns.text);
    }

    [Fact]
    public void APaidReviveWhenTheOilRunsOutRefillsTheOilAndTheRunGoesOn() { GameRun.Isolated(PaidRevive); }

    static void PaidRevive()
    {
        GameRun.BootToMainMenu();
        PackData pack = Save.GetPackData();
        int diamonds = pack.DiamondCount;
        UIManager.GetUI<UIMain>(false).NaviToInfinite();
        Assert.True(Shown<UIUnlimit>());
        StartRun();
        LifeBar oil = UIManager.GetUI<UIGame>(false).hpManager.bar;

        // The car is carried past the road marks to the first gas station (Endless row 1: 1000 m) and
        // runs into it: the oil is refilled, the station scores (Score.xml: 50).
        GameObject body = PlayerManager.GetPlayer().CarBody;
        // -1 is the start value of the last road mark passed; PassRoadMarks returns the new one on
        // each poll.
        float passed = -1;
        PropObject station = null;
        Assert.True(GameRun.Until(() =>
        {
            // A gas station counts as reached once its z is at or behind the car's.
            passed = TrafficTests.PassRoadMarks(body, passed);
            foreach (PropObject prop in GameObject.Find("PropBirthMgr").GetComponentsInChildren<PropObject>())
                if (prop.Type == PickUpHandleType.Gas && prop.transform.position.z <= body.transform.position.z) station = prop;
            return station != null;
        }, 60));
        // The oil read here must be below 0.9, so the later rise above 0.99 can only come from the
        // refill.
        float low = oil.cur;
        int score = UnlimitScore.instance.raceScore;
        // The collision is delivered by SendMessage with a Collision built on the station's
        // object.
        body.SendMessage("OnCollisionEnter", new Collision(station.gameObject));
        Assert.Equal(score + 50, UnlimitScore.instance.raceScore);
        Assert.True(low < 0.9f && GameRun.Until(() => oil.cur > 0.99f, 5));

        // The run goes on until the oil is empty and the revive window is active.
        Assert.True(GameRun.Until(() => Up<UIRevive>(), 300));
        Assert.Equal(0f, oil.cur);
        // Two sprint props are set here, so the check after paying proves the revive left them
        // alone.
        pack.GetProp(1001).count = 2;
        UIManager.GetUI<UIRevive>(false).OnYes();

        // Paid in diamonds; the sprint props (1001) are left alone.
        Assert.Equal(diamonds - 10, pack.DiamondCount);
        Assert.Equal(2, pack.GetProp(1001).count);
        // The run goes on: the oil climbs back, the revive window closes, a level is still loaded,
        // the game UI shows and the settle screen is not active.
        Assert.True(GameRun.Until(() => oil.cur > 0.3f, 10));
        Assert.False(Up<UIRevive>());
        Assert.NotNull(GKManager.CurGKObject());
        Assert.True(UIManager.GetUI<UIGame>(false).InShowing());
        Assert.False(UIManager.GetUI<UnlimitSettle>(false) != null && UIManager.GetUI<UnlimitSettle>(false).gameObject.activeInHierarchy);
    }

    [Fact]
    public void ABoughtLastSprintIsOfferedWhenTheReviveIsDeclinedAndCarriesTheCarOn() { GameRun.Isolated(DieSprint); }

    /// <summary>
    /// Prop 1002 is bought once and ticked; declining the revive then offers it as a last sprint,
    /// which spends it.
    /// </summary>
    static void DieSprint()
    {
        GameRun.BootToMainMenu();
        PackData pack = Save.GetPackData();
        UIManager.GetUI<UIMain>(false).NaviToInfinite();
        Assert.True(Shown<UIUnlimit>());
        PropProduct product = Product(1002);
        UICamera.Click(product.transform.GetChild(0).FindChild("BtnBuy").gameObject);
        Assert.Equal(1, pack.GetProp(1002).count);
        product.toggle.value = true;
        StartRun();

        Assert.True(GameRun.Until(() => Up<UIRevive>(), 300));
        UIManager.GetUI<UIRevive>(false).OnNo();
        UIRush rush = UIManager.GetUI<UIRush>(false);
        Assert.True(GameRun.Until(() => rush.InShowing(), 5));
        // The window is told apart by its sprite name, as the same UIRush class also shows the
        // start-of-run sprint in BuyProp.
        Assert.Equal("ChongCiSiWang", rush.img.spriteName);
        rush.OnYes();
        Assert.Equal(0, pack.GetProp(1002).count);
        Assert.True(ItemManager.Instance.IsDieSprint);

        // The sprint lasts 300 m; the stand-in's car is carried past the road marks.
        GameObject body = PlayerManager.GetPlayer().CarBody;
        // Each poll passes one road mark at most 50 past the last one and stops there. From a
        // start of 120, a mark at 150 is taken, then one at or below 200. A gap wider than 50
        // leaves passed unchanged until the wait times out.
        float start = PlayerManager.GetPlayer().Position();
        float passed = start;
        Assert.True(GameRun.Until(() =>
        {
            foreach (ScenePoint mark in GameObject.Find("SceneRoot").GetComponentsInChildren<ScenePoint>())
            {
                // Unity returns null for a child index past the last one; here, while this object
                // is a placeholder, children named child0, child1, … are added until the index
                // exists (GetChild(2) with none makes three). Otherwise List's indexer throws.
                if (mark.RoadLen > passed && mark.RoadLen <= passed + 50)
                {
                    body.SendMessage("OnTriggerEnter", mark.collider);
                    passed = mark.RoadLen;
                    break;
                }
            }
            return !ItemManager.Instance.IsDieSprint;
        }, 30));
        // The sprint must carry the car at least 300 m past where it began.
        Assert.True(PlayerManager.GetPlayer().Position() >= start + 300);
        // With the sprint over, the second revive is offered.
        Assert.True(GameRun.Until(() => Up<UIRevive>(), 5));
    }

    /// <summary>
    /// Needs the endless screen shown: OnPlay opens the ready window, PlayGame starts the run, and
    /// the first level must be 3001.
    /// </summary>
    static void StartRun()
    {
        UIManager.GetUI<UIUnlimit>(false).OnPlay();
        Assert.True(Shown<UIReady>());
        UIManager.GetUI<UIReady>(false).PlayGame();
        Assert.True(GameRun.Until(() => UIManager.GetUI<UIGame>(false) != null && UIManager.GetUI<UIGame>(false).InShowing(), 30));
        Assert.Equal(3001, GKManager.CurGKObject().gkId);
    }

    /// <summary>
    /// Unity returns null when a step of the slash path has no child of that name; here, if this
    /// transform's object is a placeholder, the step's child is made and the walk goes on. Only
    /// this object's flag is checked, not each step's.
    /// </summary>
    static PropProduct Product(int id)
    {
        Transform grid = UIManager.GetUI<UIUnlimit>(false).propW.grid.transform;
        for (int i = 0; i < grid.childCount; i++)
        {
            PropProduct p = grid.GetChild(i).GetComponent<PropProduct>();
            if (p.id == id) return p;
        }
        throw new InvalidOperationException("no product " + id);
    }

    /// <summary>
    /// False when the window was never made or is made but inactive in the hierarchy.
    /// </summary>
    static bool Up<T>() where T : UIBase
    {
        return UIManager.GetUI<T>(false) != null && UIManager.GetUI<T>(false).gameObject.activeInHierarchy;
    }

}
