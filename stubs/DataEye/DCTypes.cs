// DataEye analytics enums (moved from src/DCTypes.cs so the DataEye stand-in can use them).
/// <summary>
/// 账户类型
/// </summary>
public enum DCAccountType
{
    /// <summary>
    /// Anonymous is 0; the rest count up implicitly, so inserting a member renumbers everything
    /// after it.
    /// </summary>
    DC_Anonymous = 0, // 匿名登录
    DC_Registered, // 游戏注册
    DC_SianWeibo, //新浪微博
    DC_QQ, // 腾讯QQ
    DC_TencentWeibo, // 腾讯微博
    DC_ND91,//91
    DC_Type1, //自定义帐号1
    DC_Type2, //自定义帐号2
    DC_Type3, //自定义帐号3
    DC_Type4, //自定义帐号4
    DC_Type5, //自定义帐号5
    DC_Type6, //自定义帐号6 
    DC_Type7, //自定义帐号7
    DC_Type8, //自定义帐号8
    DC_Type9, //自定义帐号9
    DC_Type10, //自定义帐号10
}

/// <summary>
/// 性别
/// </summary>
public enum DCGender
{
    /// <summary>
    /// Unknown is 0 and is the default.
    /// </summary>
    DC_UNKNOWN = 0,//未知
    DC_MALE,//男
    DC_FEMALE//女
}

/// <summary>
/// 上报模式
/// DC_DEFAULT->在setAccount时不会立即建档，此情况下
///             先访问其它业务地址
/// DC_AFTER_LOGIN->在setAccount时即刻建档，此情况下
///             先访问DC_Http_Get_User_Data地址
/// </summary>
public enum DCReportMode
{
    /// <summary>
    /// Starts at 1, so a default (0) value is not a valid mode.
    /// </summary>
    DC_DEFAULT = 1,
    DC_AFTER_LOGIN = 2,
}

/// <summary>
/// 任务类型
/// </summary>
public enum DCTaskType
{
    /// <summary>
    /// Starts at 1; later members are implicit 2 to 6.
    /// </summary>
    DC_GuideLine = 1, // 指引任务
    DC_MainLine,      // 主线任务
    DC_BranchLine,    // 支线任务
    DC_Daily,         // 日常任务
    DC_Activity,      // 活动任务
    DC_Other,         // 其他任务
}
