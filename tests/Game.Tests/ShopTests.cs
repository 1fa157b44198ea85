using UnityEngine;
using Xunit;
using static GameRun;

[Collection("game")]
public class ShopTests
{
    // UISellHub is internal to the game: its Store accessor through reflection.
    static UIStore Store { get { return (UIStore)typeof(UIMain).Assembly.GetType("UISellHub").GetProperty("Store").GetValue(null); } }

    static UIExchange Exchange { get { return (UIExchange)typeof(UIMain).Assembly.GetType("UISellHub").GetProperty("Exchange").GetValue(null); } }

    static void OpenStore()
    {
        GameRun.BootToMainMenu();
        UIManager.GetUI<UIMain>(false).NaviToStore();
        Assert.True(GameRun.Until(() => Showing("UISellHub"), 10f));
    }

    // The detail popup's confirm button (its closeBtn) starts the purchase.
    static void Confirm()
    {
        UISinglePopupDetail detail = UIManager.GetUI<UISinglePopupDetail>(false);
        Assert.True(detail.InShowing());
        UICamera.Click(detail.closeBtn.gameObject);
        GameRun.Wait(1f);
    }

    // The player clicks a store entry, then confirms in the detail popup.
    static void BuyInStore(int itemID)
    {
        UIStoreItem entry = Store.grid.transform.Find(itemID.ToString()).GetComponent<UIStoreItem>();
        UICamera.Click(entry.button.gameObject);
        Confirm();
    }

    [Fact]
    public void DiamondItemBoughtWithDiamondsIsGranted() { GameRun.Isolated(DiamondItemBoughtWithDiamonds); }

    static void DiamondItemBoughtWithDiamonds()
    {
        OpenStore();
        PackData pack = Save.GetPackData();
        pack.DiamondCount = 100;
        int coins = pack.CoinCount;
        Assert.Equal("金币", Store.grid.transform.Find("102").GetComponent<UIStoreItem>().nameLabel.text);

        BuyInStore(102);

        Assert.Equal(90, pack.DiamondCount);
        Assert.Equal(coins + 1000, pack.CoinCount);
        Assert.Equal(10f, Save.GetPlayerData().rmb);
    }

    [Fact]
    public void CancelledRmbPaymentGrantsNothing() { GameRun.Isolated(CancelledRmbPayment); }

    static void CancelledRmbPayment()
    {
        OpenStore();
        PackData pack = Save.GetPackData();
        int diamonds = pack.DiamondCount;

        BuyInStore(103);

        Assert.Equal(diamonds, pack.DiamondCount);
        Assert.False(UIStoreBase.inPurchase);
        Assert.False(AndroidSDK.isPaying);
    }

    // The top bar's coin button opens the store's coin tab; the first money pack counts double.
    [Fact]
    public void FirstCoinPackFromTheTopBarIsDoubled() { GameRun.Isolated(FirstCoinPack); }

    static void FirstCoinPack()
    {
        GameRun.BootToMainMenu();
        UIChange.top.OpenCoin();
        Assert.True(GameRun.Until(() => Showing("UISellHub"), 10f));
        PackData pack = Save.GetPackData();
        pack.DiamondCount = 100;
        int coins = pack.CoinCount;
        Assert.True(Save.GetPlayerData().isFirstExchange);
        Assert.Equal("金币", Exchange.coin.items[0].lbCount.text);

        UICamera.Click(Exchange.coin.items[0].btnBuy.gameObject);
        Confirm();

        Assert.Equal(coins + 2000, pack.CoinCount);
        Assert.Equal(90, pack.DiamondCount);
        Assert.False(Save.GetPlayerData().isFirstExchange);
    }

    // Diamond-priced purchases count toward VIP: three of 10 reach the first tier (Vip table: 30).
    [Fact]
    public void DiamondSpendingReachesVip() { GameRun.Isolated(DiamondSpendingReachesVip_); }

    static void DiamondSpendingReachesVip_()
    {
        OpenStore();
        Save.GetPackData().DiamondCount = 100;
        Assert.Equal(0, Save.GetPlayerData().vipLevel);
        Assert.Equal("VIP礼包", UIManager.GetUI<UIMain>(false).transform.Find("vipBuy/Name").GetComponent<UILabel>().text);

        BuyInStore(102);
        BuyInStore(102);
        Assert.False(Save.GetPlayerData().isVip);
        BuyInStore(102);

        Assert.Equal(70, Save.GetPackData().DiamondCount);
        Assert.Equal(30f, Save.GetPlayerData().rmb);
        Assert.Equal(1, Save.GetPlayerData().vipLevel);
        Assert.Equal(2f, VipSystem.instance.bonusTimes);
    }

    // A diamond pack paid in RMB: only the test's own switch makes the Java stand-in answer paid ("2000").
    [Fact]
    public void PaidDiamondPackIsGrantedDoubled() { GameRun.Isolated(PaidDiamondPack); }

    static void PaidDiamondPack()
    {
        GameRun.BootToMainMenu();
        AndroidJavaObject.PayResult = "2000";
        UIChange.top.OpenDiamond();
        Assert.True(GameRun.Until(() => Showing("UISellHub"), 10f));
        PackData pack = Save.GetPackData();
        int diamonds = pack.DiamondCount;

        UICamera.Click(Exchange.diamond.items[0].btnBuy.gameObject);
        Confirm();

        Assert.Equal(diamonds + 120, pack.DiamondCount);
        Assert.False(Save.GetPlayerData().isFirstExchange);
        Assert.Equal(0f, Save.GetPlayerData().rmb);
        Assert.False(AndroidSDK.isPaying);
    }

    // Drivers: the recruit button asks in a dialog, "确定" pays the coin price; then one upgrade.
    [Fact]
    public void DriverIsRecruitedAndUpgradedForCoins() { GameRun.Isolated(DriverRecruitAndUpgrade); }

    static void DriverRecruitAndUpgrade()
    {
        GameRun.BootToMainMenu();
        UIManager.GetUI<UIMain>(false).NaviToGirls();
        UITechGirl screen = null;
        Assert.True(GameRun.Until(() => Showing("UITechGirl") && (screen = UIManager.GetUI<UITechGirl>(false)).grid.transform.Find("1001") != null, 10f));
        GirlGrid girl = screen.grid.transform.Find("1001").GetComponent<GirlGrid>();
        PackData pack = Save.GetPackData();
        pack.CoinCount = 5000;
        Assert.Null(Save.GetGirlData().FindOwn(1001));

        girl.OnRecruit();
        UICamera.Click(UIManager.GetUI<UIDialog>(false).btnYes.gameObject);

        Assert.NotNull(Save.GetGirlData().FindOwn(1001));
        Assert.Equal(1, Save.GetGirlData().FindOwn(1001).lv);
        Assert.Equal(4000, pack.CoinCount);
        Assert.Equal(1001, Save.GetGirlData().selected);

        girl.OnUpgrade();

        Assert.Equal(2, Save.GetGirlData().FindOwn(1001).lv);
        Assert.Equal(3900, pack.CoinCount);
    }

    // Lottery: a single draw costs 100 coins (Lottery table OnceCost 1*100); it stops by itself and the
    // result popup grants the prize.
    [Fact]
    public void SingleLotteryDrawIsPaidAndGranted() { GameRun.Isolated(SingleLotteryDraw); }

    static void SingleLotteryDraw()
    {
        GameRun.BootToMainMenu();
        // Each draw picks one of groups 1-3 (Rule "1*1-3"); the test makes it group 3 (one prop 1001).
        CsvTable<Lottery>.GetRow(10001).Rule[0] = "1*3-3";
        UIManager.GetUI<UIMain>(false).NaviToLottery();
        Assert.True(GameRun.Until(() => Showing("UILottery"), 10f));
        UILottery lottery = UIManager.GetUI<UILottery>(false);
        PackData pack = Save.GetPackData();
        pack.CoinCount = 1000;
        int diamonds = pack.DiamondCount;
        int nitro = pack.GetProp(1001) == null ? 0 : pack.GetProp(1001).count;

        UICamera.Click(lottery.btnOnce.btn.gameObject);
        Assert.Equal(900, pack.CoinCount);
        Assert.True(GameRun.Until(() => UIManager.GetUI<LotteryResult>(false) != null && UIManager.GetUI<LotteryResult>(false).InShowing(), 20f));

        Assert.Equal(1, Save.GetLotterySaveData().totalTimes);
        Assert.Equal(nitro + 1, pack.GetProp(1001).count);
        Assert.Equal(900, pack.CoinCount);
        Assert.Equal(diamonds, pack.DiamondCount);
        // The group's prize list, which the detail view shows, keeps the prize drawn.
        Assert.Equal(1, lottery.manager[3].justPresents.size);
    }

    // Sales pop-ups by the default rules (type 13: offers on the drivers screen on): opening the drivers
    // screen pops the GiftPopData offer (store item 107), and confirming buys it for diamonds; leaving the
    // screen pops its closing offer (store item 101).
    [Fact]
    public void DriversScreenPopsTheGiftBagOffer() { GameRun.Isolated(DriversScreenGiftBag); }

    static void DriversScreenGiftBag()
    {
        GameRun.BootToMainMenu();
        PackData pack = Save.GetPackData();
        pack.DiamondCount = 100;
        int coins = pack.CoinCount;

        UIManager.GetUI<UIMain>(false).NaviToGirls();
        UIBagPopupDetail offer = null;
        Assert.True(GameRun.Until(() => (offer = UIManager.GetUI<UIBagPopupDetail>(false)) != null && offer.InShowing(), 10f));
        Assert.Equal("车手礼包", offer.m_Title.text);
        UICamera.Click(offer.closeBtn.gameObject);

        Assert.Equal(80, pack.DiamondCount);
        Assert.Equal(coins + 1000, pack.CoinCount);
        Assert.True(Save.GetStoreData().purchasedNonCosums.ContainsKey("107"));

        Wait(3f);
        Back("Main");
        Assert.True(GameRun.Until(() => offer.InShowing() && offer.m_Title.text == "VIP礼包", 10f));
    }

    // Rules and error paths the jobs rest on.

    // Short of diamonds: nothing is bought and the quick top-up offers the diamond pack; its payment is
    // cancelled by the Java side, so nothing is granted either.
    [Fact]
    public void ShortOfDiamondsOffersTheTopUp() { GameRun.Isolated(ShortOfDiamonds); }

    static void ShortOfDiamonds()
    {
        OpenStore();
        PackData pack = Save.GetPackData();
        pack.DiamondCount = 5;
        int coins = pack.CoinCount;

        BuyInStore(102);

        Assert.Equal(5, pack.DiamondCount);
        Assert.Equal(coins, pack.CoinCount);
        Assert.Equal(0f, Save.GetPlayerData().rmb);
        UIQuickPayment quick = UIManager.GetUI<UIQuickPayment>(false);
        Assert.True(quick.InShowing());
        Assert.Equal("不足，是否花6元购买?", quick.tailLb.text);

        UICamera.Click(quick.transform.Find("Ok").gameObject);
        GameRun.Wait(1f);

        Assert.Equal(5, pack.DiamondCount);
        Assert.False(UIStoreBase.inPurchase);
        Assert.True(Save.GetPlayerData().isFirstExchange);
    }

    // The lottery's daily limit: with 5 draws left today a ten-draw is refused and costs nothing.
    [Fact]
    public void TenDrawOverTheDailyLimitIsRefused() { GameRun.Isolated(TenDrawOverLimit); }

    static void TenDrawOverLimit()
    {
        GameRun.BootToMainMenu();
        PlayerPrefs.SetString("curDateTime", System.DateTime.Now.ToShortDateString());
        PlayerPrefs.SetInt("RemianLotteryCount", 5);
        UIManager.GetUI<UIMain>(false).NaviToLottery();
        Assert.True(GameRun.Until(() => Showing("UILottery"), 10f));
        UILottery lottery = UIManager.GetUI<UILottery>(false);
        PackData pack = Save.GetPackData();
        pack.CoinCount = 5000;

        UICamera.Click(lottery.btnTen.btn.gameObject);
        GameRun.Wait(3f);

        Assert.Equal(5000, pack.CoinCount);
        Assert.Equal(0, Save.GetLotterySaveData().totalTimes);
        Assert.True(lottery.CalcRemianLotteryCount(5));
        Assert.False(lottery.CalcRemianLotteryCount(1));
    }
}
