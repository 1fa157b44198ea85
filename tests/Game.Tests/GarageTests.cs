using UnityEngine;
using Xunit;

[Collection("game")]
public class GarageTests
{
    // Opens the car shop from the main menu and pages right to the given car.
    static CarShop OpenCarShopAt(int carID)
    {
        UIManager.GetUI<UIMain>(false).NaviToCarShop();
        Assert.True(GameRun.Until(() => UIManager.GetUI<CarShop>(false) != null && UIManager.GetUI<CarShop>(false).car != null));
        CarShop shop = UIManager.GetUI<CarShop>(false);
        for (int i = 0; i < 5 && shop.car.ID != carID; i++)
        {
            int before = shop.car.ID;
            UICamera.Click(CarSwitch.instance.btnLayout.right.gameObject);
            GameRun.Until(() => shop.car.ID != before, 3f);
        }
        Assert.Equal(carID, shop.car.ID);
        // The screen has faded in.
        GameRun.Until(() => false, 1f);
        return shop;
    }

    [Fact]
    public void BuyACoinCar() { GameRun.Isolated(BuyACoinCarScenario); }

    static void BuyACoinCarScenario()
    {
        GameRun.BootToMainMenu();
        Save.GetPackData().CoinCount = 12000;
        CarShop shop = OpenCarShopAt(8);

        shop.modify.OnBuy();

        Assert.True(Save.GetCarData().IsOwn(8));
        Assert.Equal(2000, Save.GetPackData().CoinCount);
    }

    [Fact]
    public void BuyingACarWithTooFewCoinsOffersATopUp() { GameRun.Isolated(TooFewCoinsScenario); }

    static void TooFewCoinsScenario()
    {
        GameRun.BootToMainMenu();
        Save.GetPackData().CoinCount = 100;
        CarShop shop = OpenCarShopAt(8);

        shop.modify.OnBuy();
        GameRun.Until(() => false, 1f);

        Assert.False(Save.GetCarData().IsOwn(8));
        Assert.Equal(100, Save.GetPackData().CoinCount);
        Assert.True(UIManager.GetUI<UIQuickPayment>(false).InShowing());
    }

    [Fact]
    public void EnhanceACarOneLevel() { GameRun.Isolated(EnhanceScenario); }

    static void EnhanceScenario()
    {
        GameRun.BootToMainMenu();
        CarShop shop = OpenCarShopAt(7);
        int coins = Save.GetPackData().CoinCount;

        shop.OnPopEnhance();
        UIEnhancePopup popup = UIManager.GetUI<UIEnhancePopup>(false);
        Assert.True(popup.InShowing());
        popup.OnEnhance();

        Assert.Equal(2, Save.GetCarData().FindOwn(7).lv);
        Debug.Log("coins " + coins + " -> " + Save.GetPackData().CoinCount + " diamonds " + Save.GetPackData().DiamondCount);
        Save.GetPackData().DiamondCount = 1000;
        popup.OnEnhanceMax();
        UICamera.Click(UIManager.GetUI<UIDialog>(false).btnYes.gameObject);
        GameRun.Until(() => false, 1f);
        Debug.Log("lv " + Save.GetCarData().FindOwn(7).lv + " diamonds " + Save.GetPackData().DiamondCount);
    }

    [Fact]
    public void PromoteACarAtMaxLevel() { GameRun.Isolated(PromoteScenario); }

    static void PromoteScenario()
    {
        GameRun.BootToMainMenu();
        Save.GetCarData().Own(8);
        Save.GetCarData().Record(8, 10, true);
        CarShop shop = OpenCarShopAt(8);
        int coins = Save.GetPackData().CoinCount;

        shop.OnJinJie();
        UICamera.Click(UIManager.GetUI<UIDialog>(false).btnYes.gameObject);
        GameRun.Until(() => false, 1f);

        Assert.Equal(coins - 600, Save.GetPackData().CoinCount);
        Assert.False(Save.GetCarData().IsOwn(8));
        Assert.True(Save.GetCarData().IsOwn(10));
        Assert.Equal(1, Save.GetCarData().FindOwn(10).lv);
        Assert.Equal(10, shop.car.ID);
        Assert.True(UIManager.GetUI<UIJinJieSuccessPopup>(false).InShowing());
    }

    [Fact]
    public void ModifyACarWithAFullSetOfPartsRaisesItsStar() { GameRun.Isolated(GaiZaoScenario); }

    static void GaiZaoScenario()
    {
        GameRun.BootToMainMenu();
        Save.GetPeiJianData().InBag(2001, 4);
        CarShop shop = OpenCarShopAt(7);

        for (int i = 0; i < PeiJianPromote.SlotCount; i++)
        {
            UICamera.Click(shop.pjPromote.slots[i].gameObject);
            UIManager.GetUI<UIPJPropertyPopup>(false).OnEquip();
        }
        Assert.True(shop.pjPromote.isSlotsFull);
        shop.OnGaiZao();
        GameRun.Until(() => false, 1f);

        OwnCar own = Save.GetCarData().FindOwn(7);
        Assert.Equal(1, own.star);
        Assert.False(Save.GetPeiJianData().IsOwn(2001));
        Assert.False(own.pjs[0].Equiped);
        Assert.True(UIManager.GetUI<UIGaizaoSuccessPopup>(false).InShowing());
    }

    [Fact]
    public void FuseFivePartsFromTheBag() { GameRun.Isolated(RongHeScenario); }

    static void RongHeScenario()
    {
        GameRun.BootToMainMenu();
        Save.GetPeiJianData().InBag(2001, 5);
        CarShop shop = OpenCarShopAt(7);
        int coins = Save.GetPackData().CoinCount;

        shop.modify.ShowPeiJianBag();
        UIPJWindow window = UIManager.GetUI<UIPJWindow>(false);
        Assert.True(window.InShowing());
        window.OnNext();
        Assert.Equal("2/4", window.lbPage.text);
        window.OnPrev();
        Assert.Equal("1/4", window.lbPage.text);

        UIPJRongHe rongHe = window.bag.rongHe;
        rongHe.OnAutoChoose();
        Assert.False(Save.GetPeiJianData().IsOwn(2001));
        rongHe.OnRongHe();
        GameRun.Until(() => false, 5f);

        bool success = Save.GetPeiJianData().IsOwn(2002);
        Assert.Equal(coins - 1000 + (success ? 0 : 500), Save.GetPackData().CoinCount);
        Assert.Equal(!success, UIManager.GetUI<UISinglePopup>(false) != null && UIManager.GetUI<UISinglePopup>(false).InShowing());
    }

    [Fact]
    public void UpgradeTheWeaponOnTheWeaponScreen() { GameRun.Isolated(WeaponScenario); }

    static void WeaponScenario()
    {
        GameRun.BootToMainMenu();
        CarShop shop = OpenCarShopAt(7);
        int coins = Save.GetPackData().CoinCount;

        shop.modify.WeaponEntry();
        Assert.True(GameRun.Until(() => UIManager.GetUI<UIWeapon>(false) != null && UIManager.GetUI<UIWeapon>(false).InShowing()));
        GameRun.Until(() => false, 1f);
        UIWeapon ui = UIManager.GetUI<UIWeapon>(false);
        UICamera.Click(ui.m_WeaponDescrpition.UpgradeButton);

        Debug.Log("coins " + coins + " -> " + Save.GetPackData().CoinCount + " lv " + Save.GetWeaponSaveData().GetWeaponLev(1001));
    }
}
