using UnityEngine;
public enum InfoPopType
{
    /// <summary>
    /// Values come in ranges with gaps (48–51, 61–62, 65–66, 68), so explicit numbers must be kept
    /// when members are added.
    /// </summary>
    Kefu = 48,  //客服
    Help = 49,  //游戏帮助
    About = 50,  //游戏关于语言切换等
    Bulletin = 51, //游戏内公告

    VIPPopupContent = 61, //游戏内VIP界面
    VIPInstruction = 62,   //游戏内VIP说明

    WrongGiftCode = 65,  //兑换码错误
    HaveGetGift = 66,  //礼包码已经使用过
    /// <summary>
    /// Ais the pai content.  --爱拍SDK中支持的界面介绍，和游戏的帮助界面为同一界面；此处使用是为了通过界面关闭时判断有无引导显示
    /// </summary>
    EvnoNiaContent = 68,  //游戏中爱拍SDK界面
}
