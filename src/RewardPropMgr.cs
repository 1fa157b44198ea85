using System.Collections.Generic;

/// <summary>
/// A shared static list of items. Release empties it in place, so any references to it stay valid.
/// </summary>
public class RewardPropMgr {

    /// <summary>
    /// 道具集合
    /// </summary>
    public static List<PropInfo> PropList = new List<PropInfo>();


    /// <summary>
    /// 获取道具
    /// </summary>
    /// <returns></returns>
    public static List<PropInfo> GetPropList()
    {
        return PropList;
    }

    /// <summary>
    /// 释放道具
    /// </summary>
    public static void Release()
    {
        PropList.Clear();
    }
}
