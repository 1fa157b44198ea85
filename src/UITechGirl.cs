/*
 * Runs the tech-girl screen: on first load it spreads creation of one GirlGrid per TechGirl row
 * over frames, wires their bill and selected events, and reselects the saved girl. Selection swaps
 * highlights and the girl's sound effect; bill requests go to the store or to Bill, and the
 * payment callbacks finish the recruit or upgrade on the stored billGirl and mark the save
 * changed. It also grants a free girl for the tutorial and removes drivers.
 */
using System.Collections.Generic;
using UnityEngine;

public class UITechGirl : UIBase {
    /// <summary>
    /// Shared across instances; OnLoad replaces it with a fresh loader on first build.
    /// </summary>
    public static TechGirlLoader loader = new TechGirlLoader();
    public UIGrid grid;
    public GirlGrid prefab;
    public GameObject prefabUnOpen;
    private static UITechGirl m_Instance = null;
    bool isCached;
    GirlGrid billGirl;
    GirlGrid secGirl;
    BetterList<GirlGrid> girls;

    //费用账单用途
    public const int Bill_Recruit = 0;
    public const int Bill_Upgrade = 1;

    /// <summary>
    /// Returns the cached instance, else one found in the scene, else a new GameObject carrying
    /// this component.
    /// </summary>
    public static UITechGirl instance {
        get {
            if (m_Instance == null) {
                m_Instance =
                    FindObjectOfType(typeof(UITechGirl)) as UITechGirl;
                if (m_Instance == null)
                    m_Instance = new GameObject("Singleton of " + typeof(UITechGirl).ToString(),
                        typeof(UITechGirl)).GetComponent<UITechGirl>();
            }
            return m_Instance;
        }
    }

    public override void OnLoad() {
        base.OnLoad();
        EventManager.RegisterEvent(EventKey.BuyGirl, OnStorePurchased);
        this.girls = new BetterList<GirlGrid>();
        if (!isCached) {
            isCached = true;
            loader = new TechGirlLoader();
            var girlTables = CsvTable<TechGirl>.GetTable();
            var size = girlTables.Count;
            List<int> ids = new List<int>(size);
            foreach (var kv in girlTables) {
                ids.Add(kv.Key);
            }
            int index = 0;
            FrameInstantiate fi = this.gameObject.AddComponent<FrameInstantiate>();
            // The callback runs once per row and takes the next id by a running index, so cells
            // follow the table's enumeration order.
            fi.preloadFrames = size * 2;
            fi.destroyAfterLoad = true;
            // SelectUsingOne searches the girls list, so it runs when preloading finishes.
            fi.onFinished += SelectUsingOne;
            fi.Preload(size, () => {
                int x = index;
                var instance = Instantiate(prefab) as GirlGrid;
                int id = ids[x];
                index++;
                UIGlobal.AddChild(instance.transform, grid.transform);
                instance.Load(id);
                instance.bill += girl_bill;
                instance.selected += girl_selected;
                instance.name = id.ToString();
                girls.Add(instance);
                grid.repositionNow = true;
            });

            // The unopened placeholder is added at once, while girl cells arrive over later
            // frames.
            GameObject go = Instantiate(prefabUnOpen) as GameObject;
            go.name = "1100";
            UIGlobal.AddChild(go.transform, grid.transform);
            grid.repositionNow = true;
        }
    }

    void OnEnable() {
        // Cells are refreshed only after the first build, because girls is filled by OnLoad.
        if (isCached) {
            for (int i = 0; i < girls.size; i++) {
                girls[i].Reflesh();
            }

            SelectUsingOne();
        }

    }

    public void RefleshUI() {
        if (!isCached)
            return;

        for (int i = 0; i < girls.size; i++) {
            girls[i].Reflesh();
        }
    }

    void SelectUsingOne() {
        int selectedID = Save.GetGirlData().selected;
        for (int i = 0; i < girls.size; i++) {
            if (girls[i].id == selectedID) {
                girl_selected(girls[i]);
                break;
            }
        }
        Tutorial.instance.Enter(this);
    }

    void OnDisable() {
        Tutorial.instance.Leave(this);
    }

    public override void OnShow() {
        base.OnShow();
    }

    void girl_selected(GirlGrid obj) {
        // Stops the previous girl's sound effect before playing the new one's.
        if (secGirl != null) {
            secGirl.UnSelect();
            int seId = CsvTable<TechGirl>.GetRow(secGirl.id).SE;
            AudioManager.Instance.StopAudio(seId);
        }
        secGirl = obj;
        secGirl.Select();
        int se = CsvTable<TechGirl>.GetRow(secGirl.id).SE;
        SEBelt.instance.Play(se, 0, Config.BgMusic);
    }

    public void FreeGiveSijiToPlayer(int idSiji) {
        TechGirl girl = CsvTable<TechGirl>.GetRow(idSiji);
        GirlSave save = Save.GetGirlData();
        if (!save.isHaveTheGirl(idSiji)) {
            Debug.Log("No the girl");
            // The recruit cost is credited and then charged, so the balance ends unchanged;
            // BillSuccessNoShow expects args[0] as the status and args[1] as the girl id, matching
            // the trailing 0 and idSiji.
            Save.GetPackData().Earn((MoneyType) girl.CostType, girl.RecruitCost);
            save.selected = idSiji;
            Bill.instance.Cost((MoneyType) girl.CostType, girl.RecruitCost, BillSuccessNoShow, girl.BillID, true, 0, idSiji);
        }
    }

    public void RemoveDriver(int idDriver) {

        MonoSingleton<GirlGrid>.instance.RemoveSuccess(idDriver);
        // Only the highlight is cleared; the saved selection was reset to 1001 by RemoveSuccess.
        if (secGirl != null) {
            secGirl.UnSelect();
        }
        else {
            Debug.Log("secGirl null");
        }

        SaveCheck.ChangedAndLeave();
    }

    void girl_bill(GirlGrid girl, int status) {
        // Ignored while a payment is in progress; billGirl records which cell BillSuccess will
        // finish.
        if (AndroidSDK.isPaying) return;
        billGirl = girl;
        switch (status) {
            case Bill_Recruit:
                var tGirl = CsvTable<TechGirl>.GetRow(girl.id);
                // Store-sold girls complete through the BuyGirl event, which OnStorePurchased
                // turns into a recruit BillSuccess.
                if (tGirl.InStoreID > 0)
                    UISellHub.Store.Item_buy(tGirl.InStoreID);
                else
                    Bill.instance.Cost(girl.price.type, girl.price.count, BillSuccess, tGirl.BillID, true, 0);
            break;
            case Bill_Upgrade:
            Bill.instance.Cost(girl.price.type, girl.price.count, BillSuccess, 0, true, 1);
            break;
        }
    }

    void OnStorePurchased(object[] args) {
        BillSuccess(true, 0);
    }

    void BillSuccess(bool isSuccess, params object[] args) {

        if (!isSuccess) return;
        // args[0] selects recruit or upgrade; spending is logged from billGirl's shown price
        // before the cell updates.
        int status = (int)args[0];
        switch (status) {
            case Bill_Recruit:
                Main.LostCurrentAndCoin("车手购买", billGirl.price.type, billGirl.price.count);
                Main.SetConsumeTimes("车手购买");
                billGirl.RecruitSuccess();
            break;
            case Bill_Upgrade:
                Main.LostCurrentAndCoin("车手强化", billGirl.price.type, billGirl.price.count);
                Main.SetConsumeTimes("车手强化");
                billGirl.UpgradeSuccess();
            break;
        }
        SaveCheck.Changed();
    }

    void BillSuccessNoShow(bool isSuccess, params object[] args) {
        if (!isSuccess) return;
        int status = (int)args[0];
        switch (status) {
            case Bill_Recruit:
                MonoSingleton<GirlGrid>.instance.DirectRecruitSuccess((int)args[1]);
            break;
        }
        SaveCheck.ChangedAndLeave();
    }
}
