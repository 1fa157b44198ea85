/*
 * Popup showing a part's name, description, icon copy and properties, with the button showing
 * variant 2 when the part is equipped and variant 1 otherwise; OnEquip raises equiped before
 * closing.
 */
using System;
using UnityEngine;

public class UIPJPropertyPopup : UIPopup
{
    public UILabel lbName;
    public UILabel lbDes;
    public PJIcon icon;
    public PJPropertyPresent present;
    public VariedBtn btnEquipOrYes;
    public event System.Action equiped;

    public override void OnLoad()
    {
        base.OnLoad();
        present.Awake();
    }

    public void OnEquip()
    {
        if (equiped != null)
            equiped();
        OnPopOut();
    }

    public void Show(int id, PJIcon icon, bool isEquiped)
    {
        btnEquipOrYes.Show(isEquiped ? 2 : 1);
        PeiJian data = CsvTable<PeiJian>.GetRow(id);
        lbName.text = data.Name;
        lbName.color = icon.color;
        lbDes.text = data.Des;
        icon.Paste(this.icon);
        present.Show(id);

        OnPopIn();
    }
}
