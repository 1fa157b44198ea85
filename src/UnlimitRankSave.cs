/*
 * Saved rank list, the player's own rank entry and two reward flags, all reset by Init.
 */
using System.Collections.Generic;
public class UnlimitRankSave : SaveBase {
    public List<RankGetResponce> unlimitList;
    public RankGetResponce myUnlimitRankInfo;
    public bool isGetDiamond;
    public bool isGetCoin;
    public override void Init()
    {
        base.Init();
        unlimitList = new List<RankGetResponce>();
        myUnlimitRankInfo = new RankGetResponce();
        isGetCoin = false;
        isGetDiamond = false;
    }

    public void SetUnlimitList(List<RankGetResponce> list)
    {
        if (unlimitList == null)
            unlimitList = new List<RankGetResponce>();
        // The old list is emptied, then replaced by the passed list itself, not a copy.
        unlimitList.Clear();
        unlimitList = list;
    }

    public List<RankGetResponce> GetUnlimitRankList()
    {
        return unlimitList;
    }
}
