/// <summary>
/// 快捷换装之车辆面板。
/// </summary>
public class QuickCarTab : EquipTabContent<ReadyCarGrid>
{
    public override bool isAnyContent
    {
        // With isOnlyOwns off the tab always has content; with it on, content exists only when the
        // saved selected car id is above zero.
        get
        {
            if (!isOnlyOwns)
                return true;
            else
                return isOnlyOwns && Save.GetCarData().selected > 0;
        }
    }
    protected override void Reload()
    {
        CarSave save = Save.GetCarData();
        foreach (var item in save.owns)
        {
            OwnCar car = item.Value;
            // In owned-only mode a car gets a grid only when its status flag is true; otherwise
            // every owned car is listed.
            bool doLoad = !isOnlyOwns || (isOnlyOwns && car.status);
            if (doLoad)
            {
                var grid = pool.Generate(true);
                grid.Load(car);
                grid.willSel = OnSelect;
                grids.Add(grid);
            }
        }

    }

    protected override void OnEnable()
    {
        base.OnEnable();
        CarSave save = Save.GetCarData();
        int selID = save.selected;
        id = selID;
        // Highlights the grid whose id matches the saved selection, unhighlighting the previous
        // one, and reloads every grid from its save record so a changed level or power value
        // shows.
        for (int i = 0; i < grids.size; i++)
        {
            int gridID = grids[i].id;
            if (gridID == selID)
            {
                if (last != null)
                {
                    last.Selected(false);
                }
                last = grids[i];
                grids[i].Selected();
            }
            var own = save.FindOwn(gridID);
            grids[i].Load(own);
        }
    }
}
