/*
 * A character cell. Load fills head, name, level, tech icon and tech name from table rows and
 * keeps the row's DisableGKs in gks. SetState stores the state, shows disableHint or normal
 * according to enableInGk, and enables the cell unless the state is DisableSel.
 */
using UnityEngine;

/// <summary>
/// 小旗单元::
/// </summary>
public class ReadyGirlGrid : QuickGrid, IQuickGrid
{
    public UISprite imgTech;
    public UILabel lbCD;
    public GameObject disableHint;
    public GameObject normal;
    [HideInInspector]
    public bool enableInGk = true;

    public ReadySelState state
    {
        get;
        set;
    }
    public int[] gks
    {
        get;
        private set;
    }
    /// <summary>
    /// 载入数据::
    /// </summary>
    /// <param name="girl"></param>
    public void Load(TechGirl girl, int lv = 1)
    {
        id = girl.ID;
        var imgSearch = CsvTable<Img>.GetTable();
        imgEquip.spriteName = imgSearch[girl.HeadID].Name;
        lbName.text = girl.Name;
        lbLv.text = string.Format("Lv.{0}", lv);
        imgTech.spriteName = imgSearch[girl.TechIconID].Name;
        lbCD.text = girl.TechName;
        gks = girl.DisableGKs;
    }
    /// <summary>
    /// 设置小旗状态::
    /// </summary>
    /// <param name="state"></param>
    public void SetState(ReadySelState state)
    {
        this.state = state;
        // enableInGk must already be set before this call, as QuickGirlTab does.
        disableHint.SetActive(!enableInGk);
        normal.SetActive(enableInGk);
        Enable(state != ReadySelState.DisableSel);
    }
}
