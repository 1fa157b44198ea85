/*
 * Each fact runs its scenario through GameRun.Isolated, so every scenario boots its own copy of
 * the game into a fresh save folder and starts from the returning player's save that
 * BootToMainMenu writes. The scenarios then drive the car shop, its popups, the parts bag and the
 * weapon screen, either by calling screen methods directly or by clicking buttons, and use Wait or
 * Until to run frames wherever the game acts over time. Results are read from the save objects
 * (coins, diamonds, owned cars, parts, weapons) as well as from what the screens show. The asserts
 * imply that this save starts with 5000 coins and 100 diamonds, and with car 7 owned at level 1.
 */
using UnityEngine;
using Xunit;
using static GameRun;

// The garage: buying, enhancing, promoting and modifying cars, the parts bag and its fusion, weapons.
[Collection("game")]
public class GarageTests
{
    // ---- job 4: buy a car ----

    [Fact]
    public void BuyACoinCar() { GameRun.Isolated(BuyACoinCarScenario); }

    static void BuyACoinCarScenario()
    {
        GameRun.BootToMainMenu();
        // 12000 coins leave the 2000 asserted after the purchase, so car 8 costs 10000.
        Save.GetPackData().CoinCount = 12000;
        CarShop shop = OpenCarShopAt(8);
        // Before the purchase the panel shows only its buy state, neither the owned state nor the
        // locked state.
        Assert.True(shop.modify.buyS.isVisible);
        Assert.False(shop.modify.ownS.isVisible || shop.modify.lockS.isVisible);

        // OnBuy is called directly, the same way a tap on the buy button would call it.
        shop.modify.OnBuy();

        Assert.True(Save.GetCarData().IsOwn(8));
        Assert.True(shop.modify.ownS.isVisible);
        Assert.False(shop.modify.buyS.isVisible);
        // 12000 minus the 10000 price.
        Assert.Equal(2000, Save.GetPackData().CoinCount);
        // A B-class car unlocks the B-class weapons.
        Assert.True(Save.GetWeaponSaveData().WeaponUserDataDict["1003"].Unlock);
    }

    [Fact]
    public void BuyingACarWithTooFewCoinsOffersATopUp() { GameRun.Isolated(TooFewCoinsScenario); }

    static void TooFewCoinsScenario()
    {
        GameRun.BootToMainMenu();
        // 100 coins is far below car 8's 10000 price.
        Save.GetPackData().CoinCount = 100;
        CarShop shop = OpenCarShopAt(8);

        shop.modify.OnBuy();
        // Runs frames so that the quick-payment popup the failed purchase opens has time to come
        // up.
        Wait(1f);

        Assert.False(Save.GetCarData().IsOwn(8));
        Assert.Equal(100, Save.GetPackData().CoinCount);
        Assert.True(Showing<UIQuickPayment>());
        // No B-class car was bought, so weapon 1003 stays locked.
        Assert.False(Save.GetWeaponSaveData().WeaponUserDataDict["1003"].Unlock);
    }

    // ---- job 5: enhance a car ----

    [Fact]
    public void EnhanceACarOneLevelThenToMax() { GameRun.Isolated(EnhanceScenario); }

    static void EnhanceScenario()
    {
        GameRun.BootToMainMenu();
        // Car 7 is the car the start save owns, at level 1.
        CarShop shop = OpenCarShopAt(7);

        shop.OnPopEnhance();
        UIEnhancePopup popup = UIManager.GetUI<UIEnhancePopup>(false);
        Assert.True(popup.InShowing());
        popup.OnEnhance();

        // Level 1 costs 100 coins (EnhanceCost 1:100:50).
        Assert.Equal(2, Save.GetCarData().FindOwn(7).lv);
        // The 5000 coins of the start save, less 100.
        Assert.Equal(4900, Save.GetPackData().CoinCount);

        // Levels 2..9 cost 150..500 coins, 2600 coins = 260 diamonds.
        Save.GetPackData().DiamondCount = 1000;
        // OnEnhanceMax asks for confirmation in a UIDialog, and the next line clicks its yes
        // button.
        popup.OnEnhanceMax();
        UICamera.Click(UIManager.GetUI<UIDialog>(false).btnYes.gameObject);
        Wait(1f);

        // The 1000 diamonds cover the 260 that are needed, which leaves the 740 asserted below.
        Assert.Equal(10, Save.GetCarData().FindOwn(7).lv);
        Assert.Equal(740, Save.GetPackData().DiamondCount);
        // A max raise that has been paid for closes the enhance popup.
        Assert.False(popup.InShowing());
    }

    [Fact]
    public void EnhancingToMaxWithTooFewDiamondsKeepsTheLevel() { GameRun.Isolated(EnhanceMaxTooPoorScenario); }

    static void EnhanceMaxTooPoorScenario()
    {
        GameRun.BootToMainMenu();
        CarShop shop = OpenCarShopAt(7);

        shop.OnPopEnhance();
        // With the car at level 1, the max raise would cost 100 + 150 + ... + 500 = 2700 coins,
        // which is 270 diamonds, more than the 100 the save holds.
        UIManager.GetUI<UIEnhancePopup>(false).OnEnhanceMax();
        UICamera.Click(UIManager.GetUI<UIDialog>(false).btnYes.gameObject);
        Wait(1f);

        // Nothing is charged and the level stays at 1; the quick-payment popup is offered instead.
        Assert.Equal(1, Save.GetCarData().FindOwn(7).lv);
        Assert.Equal(100, Save.GetPackData().DiamondCount);
        Assert.True(Showing<UIQuickPayment>());
    }

    [Fact]
    public void TheOneKeyMaxOfferRaisesTheCarToMaxOnlyWhenPaid() { GameRun.Isolated(OneKeyMaxScenario); }

    static void OneKeyMaxScenario()
    {
        GameRun.BootToMainMenu();
        CarShop shop = OpenCarShopAt(7);
        // The one-tap max offer button is up before anything has been paid.
        Assert.True(shop.m_OneKeyMax.gameObject.activeSelf);

        // The popup's confirm is its close button; the Java payment answers cancelled.
        UICamera.Click(shop.m_OneKeyMax.gameObject);
        UISinglePopupDetail offer = UIManager.GetUI<UISinglePopupDetail>(false);
        Assert.True(offer.InShowing());
        UICamera.Click(offer.closeBtn.gameObject);
        Wait(1f);
        // A cancelled payment leaves the car at level 1.
        Assert.Equal(1, Save.GetCarData().FindOwn(7).lv);

        // With the stub's pay result set to this value, the same tap and confirm end with the car
        // at max level and the offer button hidden.
        AndroidJavaObject.PayResult = "2000";
        UICamera.Click(shop.m_OneKeyMax.gameObject);
        UICamera.Click(offer.closeBtn.gameObject);
        Wait(1f);
        Assert.Equal(10, Save.GetCarData().FindOwn(7).lv);
        Assert.False(shop.m_OneKeyMax.gameObject.activeSelf);
    }

    // ---- job 6: promote a car ----

    [Fact]
    public void PromoteACarAtMaxLevel() { GameRun.Isolated(PromoteScenario); }

    static void PromoteScenario()
    {
        GameRun.BootToMainMenu();
        // Car 8 is added to the save and recorded at level 10, the max, which makes it eligible
        // for promotion.
        Save.GetCarData().Own(8);
        Save.GetCarData().Record(8, 10, true);
        CarShop shop = OpenCarShopAt(8);
        // The coins are read after the boot, so the assert below measures only the promotion's
        // price.
        int coins = Save.GetPackData().CoinCount;

        // OnJinJie asks for confirmation, and the dialog's yes button is clicked next.
        shop.OnJinJie();
        UICamera.Click(UIManager.GetUI<UIDialog>(false).btnYes.gameObject);
        Wait(1f);

        // The price is that of level 11: 100 + 10 * 50.
        Assert.Equal(coins - 600, Save.GetPackData().CoinCount);
        // The promotion replaces car 8 with car 10 at level 1, selects car 10 and pages the shop
        // to it.
        Assert.False(Save.GetCarData().IsOwn(8));
        Assert.True(Save.GetCarData().IsOwn(10));
        Assert.Equal(1, Save.GetCarData().FindOwn(10).lv);
        Assert.Equal(10, Save.GetCarData().selected);
        Assert.Equal(10, shop.car.ID);
        Assert.True(Showing<UIJinJieSuccessPopup>());
    }

    // ---- job 7: modify a car with parts ----

    [Fact]
    public void ModifyACarWithAFullSetOfPartsRaisesItsStar() { GameRun.Isolated(GaiZaoScenario); }

    static void GaiZaoScenario()
    {
        GameRun.BootToMainMenu();
        // One part 2001 for each slot that the loop below equips.
        Save.GetPeiJianData().InBag(2001, 4);
        CarShop shop = OpenCarShopAt(7);

        for (int i = 0; i < PeiJianPromote.SlotCount; i++)
        {
            // A tap on a slot opens the part property popup, and OnEquip moves a part from the bag
            // into that slot.
            UICamera.Click(shop.pjPromote.slots[i].gameObject);
            UIManager.GetUI<UIPJPropertyPopup>(false).OnEquip();
        }
        // All the slots must be full before OnGaiZao raises the star.
        Assert.True(shop.pjPromote.isSlotsFull);
        shop.OnGaiZao();
        Wait(1f);

        OwnCar own = Save.GetCarData().FindOwn(7);
        Assert.Equal(1, own.star);
        // The equipped parts are consumed, so the bag no longer holds any 2001.
        Assert.False(Save.GetPeiJianData().IsOwn(2001));
        // The next star's group starts with empty slots.
        Assert.False(own.pjs[0].Equiped);
        Assert.True(Showing<UIGaizaoSuccessPopup>());
    }

    [Fact]
    public void ModifyingWithAnEmptySlotKeepsTheStarAndTheParts() { GameRun.Isolated(GaiZaoNotFullScenario); }

    static void GaiZaoNotFullScenario()
    {
        GameRun.BootToMainMenu();
        // Three parts, one short of a full set.
        Save.GetPeiJianData().InBag(2001, 3);
        CarShop shop = OpenCarShopAt(7);

        for (int i = 0; i < 3; i++)
        {
            UICamera.Click(shop.pjPromote.slots[i].gameObject);
            UIManager.GetUI<UIPJPropertyPopup>(false).OnEquip();
        }
        // The bag is empty now: equipping the fourth slot takes nothing.
        UICamera.Click(shop.pjPromote.slots[3].gameObject);
        UIManager.GetUI<UIPJPropertyPopup>(false).OnEquip();
        Assert.False(shop.pjPromote.isSlotsFull);
        // With a slot still empty, OnGaiZao leaves the star at 0 and keeps the equipped parts on
        // the car.
        shop.OnGaiZao();

        OwnCar own = Save.GetCarData().FindOwn(7);
        Assert.Equal(0, own.star);
        Assert.True(own.pjs[2].Equiped);
        Assert.False(own.pjs[3].Equiped);
    }

    // ---- job 8: the parts bag and fusion ----

    [Fact]
    public void FuseFivePartsFromTheBag() { GameRun.Isolated(RongHeScenario); }

    // Five grade-1 parts in the bag, whose fusion costs 1000 coins at the rate the test sets (MainConfig
    // row 75: 60 %), and the bag opened from the car shop; returns the coins before the fusion.
    static int OpenTheBagToFuse(int rate)
    {
        GameRun.BootToMainMenu();
        // Rewrites the rate in the fusion config text before anything reads it; the scenarios pass
        // 100 for a fusion that succeeds and 0 for one that fails.
        Config.RongHeJson = Config.RongHeJson.Replace("\"rate\":60", "\"rate\":" + rate);
        Save.GetPeiJianData().InBag(2001, 5);
        CarShop shop = OpenCarShopAt(7);
        // The coins are read after the boot, so the asserts measure only the fusion.
        int coins = Save.GetPackData().CoinCount;
        shop.modify.ShowPeiJianBag();
        return coins;
    }

    static void RongHeScenario()
    {
        int coins = OpenTheBagToFuse(100);
        UIPJWindow window = UIManager.GetUI<UIPJWindow>(false);
        Assert.True(window.InShowing());
        // Paging forward and back checks the bag's page label; the bag has five pages here.
        window.OnNext();
        Assert.Equal("2/5", window.lbPage.text);
        window.OnPrev();
        Assert.Equal("1/5", window.lbPage.text);

        UIPJRongHe rongHe = window.bag.rongHe;
        // Auto-choose moves all five 2001 parts into the fusion, which is why none is left in the
        // bag.
        rongHe.OnAutoChoose();
        Assert.False(Save.GetPeiJianData().IsOwn(2001));
        rongHe.OnRongHe();
        // Runs five game seconds so that the fusion can finish.
        Wait(5f);

        Assert.True(Save.GetPeiJianData().IsOwn(2002));
        // 1000 coins are charged; a successful fusion shows no popup.
        Assert.Equal(coins - 1000, Save.GetPackData().CoinCount);
        Assert.False(Showing<UISinglePopup>());
        Assert.False(Save.GetPeiJianData().IsOwn(2001));
    }

    [Fact]
    public void FailedFusionRefundsItsBonus() { GameRun.Isolated(RongHeFailsScenario); }

    static void RongHeFailsScenario()
    {
        int coins = OpenTheBagToFuse(0);
        UIPJRongHe rongHe = UIManager.GetUI<UIPJWindow>(false).bag.rongHe;
        rongHe.OnAutoChoose();
        rongHe.OnRongHe();
        Wait(5f);

        // The parts are spent, the fail bonus (500 coins) is paid back and a popup tells.
        Assert.False(Save.GetPeiJianData().IsOwn(2002));
        Assert.False(Save.GetPeiJianData().IsOwn(2001));
        // The fusion charges 1000 coins and pays the 500 bonus back, for a net cost of 500.
        Assert.Equal(coins - 500, Save.GetPackData().CoinCount);
        Assert.True(Showing<UISinglePopup>());
    }

    [Fact]
    public void FusingTooFewPartsChargesNothingAndClosingTheBagReturnsThem() { GameRun.Isolated(RongHeTooFewScenario); }

    static void RongHeTooFewScenario()
    {
        GameRun.BootToMainMenu();
        // Three grade-1 parts, fewer than a fusion needs, plus one 2002, which the fusion never
        // takes.
        Save.GetPeiJianData().InBag(2001, 3);
        Save.GetPeiJianData().InBag(2002, 1);
        CarShop shop = OpenCarShopAt(7);
        int coins = Save.GetPackData().CoinCount;

        shop.modify.ShowPeiJianBag();
        UIPJWindow window = UIManager.GetUI<UIPJWindow>(false);
        UIPJRongHe rongHe = window.bag.rongHe;
        // Auto-choose takes the three 2001 parts out of the bag.
        rongHe.OnAutoChoose();
        // The top grade is never fused.
        rongHe.OnChoose(Save.GetPeiJianData().pjs.Find(pj => pj.id == 2002));
        Assert.False(Save.GetPeiJianData().IsOwn(2001));
        Assert.True(Save.GetPeiJianData().IsOwn(2002));

        // Fusing three parts is refused, and no coins are charged.
        rongHe.OnRongHe();
        Wait(3f);
        Assert.Equal(coins, Save.GetPackData().CoinCount);

        // Closing the window puts the chosen parts back, so all three 2001 parts are in the bag
        // again.
        UICamera.Click(window.closeBtn.gameObject);
        Wait(1f);
        Assert.Equal(3, Save.GetPeiJianData().pjs.Find(pj => pj.id == 2001).count);
    }

    // ---- job 9: weapons ----

    static UIWeapon OpenWeapons()
    {
        CarShop shop = OpenCarShopAt(7);
        // WeaponEntry opens the weapon screen for car 7; the wait afterwards lets its fade-in end,
        // as Shown does.
        shop.modify.WeaponEntry();
        Assert.True(GameRun.Until(() => Showing<UIWeapon>()));
        Wait(1f);
        return UIManager.GetUI<UIWeapon>(false);
    }

    [Fact]
    public void UpgradeTheWeaponOnTheWeaponScreen() { GameRun.Isolated(WeaponScenario); }

    static void WeaponScenario()
    {
        GameRun.BootToMainMenu();
        // The Java side's rules switch the weapon screen's one-tap max offer on (type 16).
        GameObject.Find("AndroidObject").SendMessage("PayControlCallBack",
            "{\"giftsType\":0,\"specialGiftsMap\":{\"1\":{\"popLocation\":\"UIWeapon\",\"popRule\":1,\"pid\":0,\"id\":1,\"type\":16}}}");
        // Opening the weapon screen pops the offer that the rules sent just above switched on.
        UIWeapon ui = OpenWeapons();
        UISinglePopupDetail offer = UIManager.GetUI<UISinglePopupDetail>(false);
        Assert.True(offer.InShowing());
        Assert.Equal("花费6元，即可轻松让武器满级哦", offer.lbDetailDesc.text);
        Assert.True(ui.m_WeaponDescrpition.transform.Find("OneKeyMax").gameObject.activeSelf);
        // Cancel closes the offer without paying, so the upgrade below is paid in coins.
        UICamera.Click(offer.CancleBtn.gameObject);

        UICamera.Click(ui.m_WeaponDescrpition.UpgradeButton);

        Assert.Equal(2, Save.GetWeaponSaveData().GetWeaponLev(1001));
        // The 5000 coins of the start save, less 100 for weapon 1001's upgrade.
        Assert.Equal(4900, Save.GetPackData().CoinCount);
        // Level 2 is the last one.
        UICamera.Click(ui.m_WeaponDescrpition.UpgradeButton);
        // A second upgrade at the last level changes neither the level nor the coins.
        Assert.Equal(2, Save.GetWeaponSaveData().GetWeaponLev(1001));
        Assert.Equal(4900, Save.GetPackData().CoinCount);

        // Two steps back: from the weapons screen to the car shop, then from the car shop to the
        // main menu.
        Back("CarShop");
        Back("Main");
        Assert.True(Showing<UIMain>());
    }

    [Fact]
    public void ALockedWeaponIsShownButNeitherEquippedNorUpgradedUntilUnlocked() { GameRun.Isolated(LockedWeaponScenario); }

    static void LockedWeaponScenario()
    {
        GameRun.BootToMainMenu();
        UIWeapon ui = OpenWeapons();
        WeaponSelect select = ui.GetComponentInChildren<WeaponSelect>();

        // The second weapon button picks weapon 1003, which is still locked.
        UICamera.Click(select.WeaponBtns[1]);
        UICamera.Click(ui.m_WeaponDescrpition.UpgradeButton);

        // Picking the locked weapon does not equip it, and the upgrade is refused: the level and
        // the coins stay as they were.
        Assert.Equal(1001, Save.GetWeaponSaveData().CurrentId);
        Assert.Equal(1, Save.GetWeaponSaveData().GetWeaponLev(1003));
        Assert.Equal(5000, Save.GetPackData().CoinCount);
        Assert.True(ui.m_WeaponDescrpition.UnlockButton.activeSelf);

        // Once a B-class car unlocks it, the weapon is equipped when picked.
        Assert.True(WeaponManager.Instance.UnlockWeapon(CarLevel.B));
        // Picking another weapon and then 1003 again makes the screen re-read 1003's now unlocked
        // state.
        UICamera.Click(select.WeaponBtns[0]);
        UICamera.Click(select.WeaponBtns[1]);
        Assert.Equal(1003, Save.GetWeaponSaveData().CurrentId);
        Assert.False(ui.m_WeaponDescrpition.UnlockButton.activeSelf);
    }

    [Fact]
    public void TheFreeWeaponUpgradeMoneyIsGivenOnce() { GameRun.Isolated(FreeWeaponMoneyScenario); }

    static void FreeWeaponMoneyScenario()
    {
        GameRun.BootToMainMenu();
        UIWeapon ui = OpenWeapons();

        ui.m_WeaponDescrpition.FreeToPlayerUpgradeWeapon();
        // The second call adds nothing, because the saved flag asserted below already marks the
        // money as given.
        ui.m_WeaponDescrpition.FreeToPlayerUpgradeWeapon();

        // The price of weapon 1001's first upgrade, 100 coins.
        Assert.Equal(5100, Save.GetPackData().CoinCount);
        Assert.Equal(1, PlayerPrefs.GetInt("isHaveGottenFreeMoneyEnhanceWeapon"));
    }
}
