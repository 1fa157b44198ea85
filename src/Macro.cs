using System;
using UnityEngine;

/// <summary>
/// Shared step numbers for the tutorial (GK), story and action steps, plus tuning values and
/// PlayerPrefs key names. Some names share a value: GK_TRYUSING_DRIVER and GK_2_END_TO_DRIVER are
/// both 4014, and both right-arrow actions are 2036, so a check against either name of a pair
/// matches the same step.
/// </summary>
public class Macro
{
    /// <summary>
    /// 首次引导的最大GK.序号  7个
    /// </summary>
    public const int GK_FIRST = 4010;
    /// <summary>
    /// 首次次打生存,第一个GK序号
    /// </summary>
    public const int GK_FIRSTTURIAL = 4011;
    /// <summary>
    /// 第2个guide对话的GK.序号
    /// </summary>
    public const int GK_2 = 4013;
    /// <summary>
    /// 首次试用车手对话,第一个GK序号
    /// </summary>
    public const int GK_TRYUSING_DRIVER = 4014;
    /// <summary>
    /// 第2个guide对话的GK.序号
    /// </summary>
    public const int GK_2_END_TO_DRIVER = 4014;
    /// <summary>
    /// 切换到主界面-首次强化界面的GK 序号
    /// </summary>
    public const int GK_SIX_MAX_TO_MAIN_UI = 4017;
    /// <summary>
    /// 切换到主界面-首次进入车库的GK 序号
    /// </summary>
    public const int GK_9_MAX_TO_CAR_SHOP = 4019;
    //----------------------------------------
    /// <summary>
    /// 首次分享剧情,所在的关卡ID  story
    /// </summary>
    public const int STORY_FIRSTTURIAL_0 = 6011;
    /// <summary>
    /// 主界面第一次
    /// </summary>
    public const int STORY_GK_BEFORE_0 = 6021;
    /// <summary>
    /// 强制漂移内容,此处为Story. 所在的关卡ID.3
    /// </summary>
    public const int STORY_GK1_FORCE_DRIFT = 6024;
    /// <summary>
    /// 非强制漂移内容,此处为Story.所在的关卡ID.3
    /// </summary>
    public const int STORY_GK1_NONFORCE_DRIFT = 6025;
    /// <summary>
    /// 非强制漂移内容,此处为Story.所在的关卡ID.3
    /// </summary>
    public const int STORY_GK2_NONFORCE_DRIFT = 6036;
    /// <summary>
    /// These story steps stay in the 6xxx range used by the other STORY_ constants, apart from the
    /// 4xxx GK steps and the 2xxxx action steps.
    /// </summary>
    public const int STORY_GK4_BEFORE_1 = 6061;
    public const int STORY_GK6_BEFORE_1 = 6072;
    public const int STORY_GK7_IN_1 = 6083;
    /// <summary>
    /// 第1个动作的.序号
    /// </summary>
    public const int GK_ACTION_FIRST_GUIDE_ADD_SPEED = 20006;
    /// <summary>
    /// Pairs with GK_ACTION_FIRST_GUIDE_ADD_SPEED (20006). Both sit in the 20000+ action range,
    /// below GK_ACTION_FIRST_GUIDE_END (21581).
    /// </summary>
    public const int GK_ACTION_FIRST_GUIDE_DEC_SPEED = 20012;
    /// <summary>
    /// 通过敌人速度缩放
    /// </summary>
    public const float SCALE_OVER_TAKE = 3f;
    /// <summary>
    /// 首次引导的结束,Action 序号
    /// </summary>
    public const int GK_ACTION_FIRST_GUIDE_END = 21581;
    /// <summary>
    /// 获得购车资金Action 序号21604
    /// </summary>
    public const int GK_ACTION_GETBUYCARMNEY = 21604;
    /// <summary>
    /// 购买自由车辆Action 序号21605
    /// </summary>
    public const int GK_ACTION_BUYUSINGFREECARMNEY = 21605;
    /// <summary>
    /// 购买车辆Action 序号 21606
    /// </summary>
    public const int GK_ACTION_BUYTHECAR = 21606;
    /// <summary>
    /// 购买自由车结束Action 序号21607
    /// </summary>
    public const int GK_ACTION_BUYUSINGFREECAREND = 21607;

    /// <summary>
    /// 无敌盾预警Action 序号21645
    /// </summary>
    public const int GK_ACTION_GUIDESHIELDBEGIN = 21645;
    /// <summary>
    /// 无敌盾预警结束Action 序号21647
    /// </summary>
    public const int GK_ACTION_GUIDESHIELDEND = 21647;
    /// <summary>
    /// 无敌盾预警结束的时间值
    /// </summary>
    public const float TIME_GUIDESHIELDEND = 6f;
    /// <summary>
    /// 具有几率的道具--无敌盾ID
    /// </summary>
    public const int ID_BUFF_SHILED = 1007;
    /// <summary>
    /// 获得自由资金Action 序号21755--武器
    /// </summary>
    public const int GK_ACTION_FREE_MONEY_FOR_WEAPON = 21755;
    /// <summary>
    /// 回到强化Action 序号21759--武器
    /// </summary>
    public const int GK_ACTION_BACK_FOR_WEAPON_UPGRADE = 21759;
    /// <summary>
    /// 获得自由资金Action 序号21714--车辆
    /// </summary>
    public const int GK_ACTION_FREE_MONEY_FOR_ST = 21714;
    /// <summary>
    /// 回到强化Action 序号21720--车辆
    /// </summary>
    public const int GK_ACTION_BACK_STRENTHEN_FINISHED = 21720;
    /// <summary>
    /// 获得自由资金Action 序号15000
    /// </summary>
    public const int GK_ACTION_FREE_MONEY_V = 15000;

    /// <summary>
    /// 首次试用车辆完成,的Action 序号
    /// </summary>
    public const int GK_7_ACTION_STARTING = 21771;
    /// <summary>
    /// 自由试用车辆.的Action 序号 id
    /// </summary>
    public const int GK_ACTION_FREE_TRY_NEW_CAR = 21778;
    /// <summary>
    /// 自由试用车辆.的Action 序号 
    /// </summary>
    public const int GK_ACTION_CONSP_TRY_CAR_EFFECT = 21775;
    /// <summary>
    /// An effect ID rather than an action step, in its own 100000+ range, unlike the 2xxxx action
    /// numbers around it.
    /// </summary>
    public const int EFFECT_PORTAL = 100113;
    /// <summary>
    /// 展示下一个新车.循环时,且只能使用一次.的Action 序号
    /// </summary>
    public const int GK_ACTION_CONSP_TRY_CAR = 21776;
    /// <summary>
    /// 试用车之前播放一句话.的Action 序号
    /// </summary>
    public const int GK_ACTION_CONSP_BeForeTalk = 21773;
    /// <summary>
    /// car Switch 右箭头Action 序号
    /// </summary>
    public const int GK_ACTION_ARROW_RIGHT = 2036;
    /// <summary>
    /// car Switch 右箭头Action 序号
    /// </summary>
    public const int GK_ACTION_UI_CARSWITCHARROWRIGHT = 2036;
    /// <summary>
    /// car Switch 左箭头Action 序号 
    /// </summary>
    public const int GK_ACTION_UI_CARSWITCHARROWLEFT = 2037;

    /// <summary>
    /// 自由的车手
    /// </summary>
    public const int DRIVERFREE = 1001;
    /// <summary>
    /// 试用的车手
    /// </summary>
    public const int DRIVERTRYUSING = 1002;
    /// <summary>
    /// Falls between the GK1 drift story steps (6024, 6025) and STORY_GK2_NONFORCE_DRIFT (6036).
    /// </summary>
    public const int STORY_BEFORE_GK2 = 6034;
    /// <summary>
    /// 剧情对话  后续对话GK2
    /// </summary>
    public const int STORY_DRIVER_TECH_GK_TRYDRRIVER = 3009;
    /// <summary>
    /// Story内容-送谛泣
    /// </summary>
    public const int STORY_ACTION_SEND_DANQI = 20008;
    /// <summary>
    /// Story内容-文本对话框
    /// </summary>
    public const int STORY_ACTION_NOTE_MASS_RESERVE_NPC = 21644;

    /// <summary>
    /// NPC 最大的出生数量
    /// </summary>
    public const int MAX_SPAWN_NPC = 5;
    /// <summary>
    /// NPC 当前生成的NPC数量--逃跑与不逃跑
    /// </summary>
    public const int CUR_SPAWN_NPC = 4;
    #region ==数值
    /// <summary>
    /// 车辆最初设定量
    /// </summary>
    public const int CAR_DEFAULT_GAME = 7;
    /// <summary>
    /// 免费给与的车辆数量
    /// </summary>
    public const int CAR_FREE_TO_GIVE = 1;
    /// <summary>
    /// 免费让玩家试用的车辆
    /// </summary>
    public const int CAR_FREE_TO_TRY_USING = 7;

    /// <summary>
    /// 显示的最小的Depth
    /// </summary>
    public const int MINDEPTH = -100000;
    /// <summary>
    /// 抽奖多次
    /// </summary>
    public const int LotteryMax = 7;
    /// <summary>
    /// 约0.8秒就进入主UI,因为UI主界面是隐藏
    /// </summary>
    public const float GoIntoUiMainTime = 0.8f;
    #endregion

    #region === 全局文件路径
    /// <summary>
    /// 购买试用车的免费的钱id
    /// </summary>
    public const string isHaveGottenFreeMoneyBuyTryCar = "isHaveGottenFreeMoneyBuyTryCar";
    /// <summary>
    /// 升级时的免费的钱id
    /// </summary>
    public const string isHaveGottenFreeMoneyUpgradeCar = "isHaveGottenFreeMoneyUpgradeCar";
    /// <summary>
    /// 禁止剧情
    /// </summary>
    public const string nameDisableStory = "DisableStory_";
    /// <summary>
    /// 升级武器时的免费的钱id
    /// </summary>
    public const string isHaveGottenFreeMoneyEnhanceWeapon = "isHaveGottenFreeMoneyEnhanceWeapon";
    /// <summary>
    /// 判定为是否已经删除可试用玩家了,如果删除了 则为true;否则就为false
    /// </summary>
    public const string isHaveRemoveTheTryUsingPlayer = "isHaveRemoveTheTryUsingPlayer";
    /// <summary>
    /// 玩家自定义的名字
    /// </summary>
    public const string NamePlayerCustomizeSave = "NamePlayerCustomizeSave";
    /// <summary>
    ///为每次签到的时间
    /// </summary>
    public const string FirstTimeGetSignRewardTime = "FirstTimeGetSignRewardTime";
    #endregion
    /// <summary>
    /// 表示为未初始化,表示为2017-2-1
    /// </summary>
    public const string RawDateTime = "2017-2-1";

}
