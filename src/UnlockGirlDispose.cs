/*
 * Static state for unlock-girl notices: IsShowTip, CurrentLevId, and NoticeUnlockGirl, whose
 * guarded branch sets UIGirlMgr's GirlId before OnPopIn so OnShow reads that girl's rows, then
 * clears IsShowTip.
 */
using UnityEngine;

public class UnlockGirlDispose
{
    /// <summary>
    /// 是否显示tip,
    /// </summary>
    public static bool IsShowTip;

    /// <summary>
    /// 当前关卡Id
    /// </summary>
    public static int CurrentLevId;

    /// <summary>
    /// 显示新解锁的女郎
    /// </summary>
    /// <param name="pId">对于的levID</param>
    public static void NoticeUnlockGirl(int pId)
    {
        int[] arr = null;
        if (arr != null && arr.Length > 0 && arr[0] != 0)
        {
            string girlname = CsvTable<TechGirl>.GetRow(arr[0]).Name;

            UIGirlMgr _gMgr = UIManager.GetUI<UIGirlMgr>(true);
            _gMgr.GirlId = arr[0];
            _gMgr.OnPopIn(-100000);
            IsShowTip = false;
        }
    }
}
