/// <summary>
/// 准备界面车辆槽。
/// </summary>
public class ReadyCarGrid : QuickGrid
{
    public UISprite imgDengJi;
    public UILabel lbZhanLi;
    private int lv;
    public void Load(Own car)
    {
        // Name, level, grade sprite and image are rebuilt only when the car id or level changed
        // since the last Load; the lbZhanLi text is recomputed on every call.
        if (id != car.id || lv != car.lv)
        {
            id = car.id;
            lv = car.lv;
            Car db = CsvTable<Car>.GetRow(id);
            lbName.text = db.Name;
            lbLv.text = string.Format("Lv.{0}", lv);
            imgDengJi.spriteName = CarGlobal.levels[db.Level];
            imgEquip.spriteName = CarGlobal.imgSearch.Get(id);
            imgEquip.MakePixelPerfect();
        }
        lbZhanLi.text = CarGlobal.GetZhanLi(id, lv).ToString();
    }
}
