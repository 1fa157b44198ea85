/// <summary>
/// 武器槽::
/// </summary>
public class ReadyWeaponGrid : QuickGrid
{
    public bool isUnlock { get; private set; }
    /// <summary>
    /// 载入武器数据:
    /// </summary>
    /// <param name="id"></param>
    /// <param name="status"></param>
    public void Load(int id, WeaponStatus status)
    {
        this.id = id;
        Img img = CsvTable<Img>.GetRow(status.ImageId);
        imgEquip.spriteName = img.Name;
        imgEquip.MakePixelPerfect(0.6f);
        lbLv.text = string.Format("Lv.{0}", status.Lev);
        // The displayed name is looked up through MulLan.GetText with status.NameId.
        lbName.text = MulLan.GetText(status.NameId);
        // isUnlock is copied from the status so QuickWeaponTab's OnEnable can enable or disable
        // this cell.
        isUnlock = status.Unlock;
    }
}
