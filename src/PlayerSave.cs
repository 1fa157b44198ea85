using UnityEngine;

/// <summary>
/// 角色数据。2016-4-14已和服务器的角色数据整合了一起
/// </summary>
public class PlayerSave : SaveBase
{
    #region 赛车的数据
    /// <summary>
    /// 今日胜利场数
    /// </summary>
    public int winTimesToday; 
    /// <summary>
    /// 已花费的RMB
    /// </summary>
    public float rmb;

    /// <summary>
    /// 角色VIP等级。0为未全球过
    /// </summary>
    public int vipLevel;
    #endregion

    #region 角色数据
    /// <summary>
    /// 记录使能
    /// </summary>
    public bool isRecordEnable;

    /// <summary>
    /// 第一次兑换
    /// </summary>
    public bool isFirstExchange;

    /// <summary>
    /// 玩家名字
    /// </summary>
    public string name;   

    /// <summary>
    /// 弹出得到商城礼包。-1表示不弹出礼包。
    /// </summary>
    public int pushGiftID;
    #endregion

    #region public members
    /// <summary>
    /// VIP会员
    /// </summary>
    public bool isVip { get { return vipLevel >= 1; } }
    #endregion

    public PlayerSave()
        : base()
    {

    }

    public override void Init()
    {
        // These defaults are assigned after base.Init, so they win over anything it sets on these
        // fields.
        base.Init();

        //规定好这个数据，只要大于0时才会弹出商城礼包
        pushGiftID = -1;

        name = "我";
        isRecordEnable = false;
        // A new save counts as not having exchanged yet.
        isFirstExchange = true;
    }
}
