/// <summary>
/// Lists characters from the TechGirl table as selectable grids, either all of them or only owned
/// ones, and lets the player buy one they lack. Reload builds the grids and caches the girl save
/// that CheckEnable later reads, so Reload must have run first. CheckEnable, called on each enable,
/// marks a grid DisableSel when it is locked or unowned and highlights the saved selection.
/// Choosing a DisableSel grid opens a purchase dialog instead of selecting it. A successful charge
/// records ownership, selects the character and enables its grid.
/// </summary>
public class QuickGirlTab : EquipTabContent<ReadyGirlGrid>
{
    GirlSave save;
    ReadyGirlGrid sel;
    Fee cost;

    public override bool isAnyContent
    {
        get
        {
            if (!isOnlyOwns)
                return true;
            else
                return isOnlyOwns && Save.GetGirlData().selected > 0;
        }
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        CheckEnable();
    }

    void CheckEnable()
    {
        int girlid;
        bool isOwn;
        ReadySelState state;
        int selID = save.selected;
        for (int i = 0; i < grids.size; i++)
        {
            girlid = grids[i].id;
            isOwn = save.FindOwn(girlid) != null;
            bool isUnlock = UnlockManager.girl.IsUnlock(girlid);
            state = ReadySelState.DisableSel;
            if (isUnlock)
            {
                // enableInGk is only recomputed for unlocked grids; locked ones keep the value
                // from their last check.
                grids[i].enableInGk = GirlGlobal.EnableInGK(grids[i].gks);
                state = isOwn ? ReadySelState.Enable : ReadySelState.DisableSel;
            }
            grids[i].SetState(state);

            if (girlid == selID)
            {
                if (last != null)
                {
                    last.Selected(false);
                }
                last = grids[i];
                grids[i].Selected();
                this.id = girlid;
            }

        }
    }

    /// <summary>
    /// 刷新小旗格子。
    /// </summary>
    protected override void Reload()
    {
        base.Reload();
        save = Save.GetGirlData();
        var dic = CsvTable<TechGirl>.GetTable();
        bool doLoad, isOwn;
        OwnGirl own;
        foreach (var data in dic)
        {
            own = save.FindOwn(data.Key);
            isOwn = own != null;
            doLoad = isOnlyOwns ? isOwn : true;
            if (doLoad)
            {
                var grid = pool.Generate(true);
                grid.willSel = OnSelect;
                // Unowned characters are shown at level 1.
                int lv = isOwn ? own.lv : 1;
                TechGirl girl = dic[data.Key];
                grid.Load(girl, lv);
                grids.Add(grid);
            }
        }
    }

    protected override void OnSelect(QuickGrid grid)
    {
        sel = grid as ReadyGirlGrid;
        int girlid = grid.id;
        if (sel.state == ReadySelState.DisableSel)
        {//缺少当前小旗时触发:
            TechGirl girl = CsvTable<TechGirl>.GetRow(girlid);
            // The fee is kept in a field because BuyIm and the purchase callback run later and
            // read it.
            cost = new Fee();
            cost.type = girl.CostType;
            cost.count = girl.RecruitCost;
            string txt = string.Format("是否花费{0}购买？", UIGlobal.GetCostTxt(cost));
            // Confirming calls BuyIm; the cancel action is null, so the grid stays unselected.
            UIManager.GetUI<UIDialog>().Show("立即购买", "暂时不买", txt, BuyIm, null);
        }
        else
        {
            base.OnSelect(grid);
        }

    }
    private void BuyIm()
    {
        Bill.instance.Cost(cost, OnPurchaseSuccess);
    }
    private void OnPurchaseSuccess(bool isSuccess, object[] args)
    {
        if (isSuccess)
        {
            //扣费：
            Main.LostCurrentAndCoin("车辆购买", (MoneyType)cost.type, cost.count);
            Main.SetConsumeTimes("车辆购买");
            // Ownership and selection are written to the save before the grid is enabled and
            // passed to the normal selection path.
            save.Own(sel.id);
            save.selected = sel.id;
            sel.SetState(ReadySelState.Enable);
            base.OnSelect(sel);
        }
    }
}
