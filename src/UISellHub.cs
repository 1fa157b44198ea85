/*
 * Store hub screen with three tabs. OnLoad builds the tab data, starts on the store tab and resets
 * the scroll view on every tab change. JumpTo stores a tab ID in a static field and switches to
 * the Store screen, and OnEnable then selects that tab. The field is never cleared, so later
 * openings go to the same tab. The talk label follows the player's first-exchange flag.
 */
using UnityEngine;
class UISellHub : UIBase
{
    public const int IDStore = 1;
    public const int IDCoin = 2;
    public const int IDDiamond = 3;
    /// <summary>
    /// -1 means no requested tab; any positive ID is selected on enable.
    /// </summary>
    static int openingTab = -1;
    public TabSelector selector;
    public UIStore store;
    public UIExchange exchange;
	public StoreVip vip;
    public UILabel lbTalk;
    public UIScrollView view;
    bool firstExchanged;
    public static UIStore Store
    {
        get
        {
            // Both accessors look the hub up through UIManager on each read instead of caching it.
            return UIManager.GetUI<UISellHub>(true).store;
        }
    }
    public static UIExchange Exchange
    {
        get
        {
            return UIManager.GetUI<UISellHub>(true).exchange;
        }
    }
    public override void OnLoad()
    {
        base.OnLoad();
        TabData[] datas = new TabData[]{
            new TabData(){id = IDStore, name = "礼包"},
            new TabData(){id = IDCoin, name = "金币"},
            new TabData(){id = IDDiamond, name = "钻石"},
        };
        selector.Load(datas, IDStore);
        selector.selected += selector_select;
        store.OnLoad();
        exchange.OnLoad();
        var data = Save.GetPlayerData();
    }
    void OnEnable()
    {
        RefleshTalk();
        if (openingTab > 0)
        {
            selector.DirectSelect(openingTab);
        }
        // Tutorial Enter and Leave are paired across OnEnable and OnDisable.
        Tutorial.instance.Enter(this);
    }
    void RefleshTalk()
    {
        bool isF = Save.GetPlayerData().isFirstExchange;
        // The text is rewritten only when the flag differs from the cached one. firstExchanged
        // starts false, so a false flag on the first enable leaves the label's existing text.
        if (firstExchanged != isF)
        {
            firstExchanged = isF;
            lbTalk.text = firstExchanged ? "首次充值，双倍奖励" : "欢迎光临商城，需要点什么吗？";
        }
    }
    void OnDisable()
    {
        Tutorial.instance.Leave(this);
    }
    void selector_select(int id)
    {
        view.ResetPosition();
    }
    public static void JumpTo(int tabID)
    {
        openingTab = tabID;
        UIChange.instance.ChangeTo("Store");
    }
}
