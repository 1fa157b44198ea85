/// <summary>
/// Tracks the weapon id and level last seen in save data, both starting at 0. IsNeedReload returns
/// true and the matching WeaponSpec only when either differs, storing the new pair; otherwise it
/// outputs null.
/// </summary>
public class WeaponCompare
{
    //记录当前维护了的武器
    int curID;
    int curLv;
    /// <summary>
    /// 是否需要重新读取武器模型
    /// </summary>
    public bool IsNeedReload(out WeaponSpec w)
    {
        bool need = false;
        int nowID = Save.GetWeaponSaveData().CurrentId;
        int nowLv = Save.GetWeaponSaveData().WeaponUserDataDict[nowID.ToString()].Lev;
        if (curID != nowID || curLv != nowLv)
        {
            curID = nowID;
            curLv = nowLv;
            need = true;
            w = WeaponManager.Instance.GetWeaponSpecDict()[nowID][nowLv];
        }
        else
        {
            need = false;
            w = null;
        }
        return need;
    }
}
