/*
 * Updates the name and description labels on each "Rechange" notification, looking up the spec at
 * the weapon's saved level and its localised texts; the name gets color markup.
 */
using UnityEngine;

public class WeaponShow : UIWeaponEvent
{
    public UILabel InfoLabel;
    public UILabel NameLabel;

    void Awake()
    {
        Init();
        AddEventHandler("Rechange", ShowInfo);
    }

    void ShowInfo(object sender, EventArgsData e)
    {
        int id = (int)e.Args[0];
        int lev = Save.GetWeaponSaveData().WeaponUserDataDict[id.ToString()].Lev;
        WeaponSpec weaponSpec = WeaponManager.Instance.GetWeaponSpecDict()[id][lev];
        InfoLabel.text = MulLan.GetText(weaponSpec.GetDesId());
        NameLabel.text = "[FFA500]"+MulLan.GetText(weaponSpec.GetNameId())+"[-]";
    }
}
