/*
 * Holds the game's tuning values as public static fields and fills them in one pass from the
 * MainConfig CSV table. Init walks a row counter upward from 1 and gives each field the StrValue
 * of the next row. Depending on the field's type, that text is converted to a float, an int, a
 * bool or an array through CsvDispose, or it is stored unchanged. Until Init runs, every field
 * keeps its language default: 0, false or null. The order of the assignments in Init is the only
 * thing that ties a row to a field.
 */
using UnityEngine;

/// <summary>
/// 配置参数
/// </summary>
public class Config
{
	/// <summary>
	/// 车速转化成Unity单位值的系数
	/// </summary>
	public static float SpeedBL;
	
	/// <summary>
	/// 加速控制左右转向减速的系数
	/// </summary>
	public static float HorAccelSpeed;
	
	/// <summary>
	/// 普通控制左右移动速度值
	/// </summary>
	public static float HorCutSpeed;
	
	/// <summary>
	/// 车辆控制左右移动的最快速度
	/// </summary>
	public static float MaxHorSpeed;
	
	/// <summary>
	/// 车辆控制左右移动的最慢速度值
	/// </summary>
	public static float MinHorSpeed;
	
	/// <summary>
	/// 车辆前进后退移动速度与左右移动速度的比值
	/// </summary>
	public static float HorVerBL;
	
	
	/// <summary>
	/// 相机前进后退速度
	/// </summary>
	public static float CameraFS;

	/// <summary>
	/// Has no summary of its own. It is filled from row 8, the row right after CameraFS.
	/// </summary>
	public static float CameraBS;
	
	/// <summary>
	/// 相机左右移动速度
	/// </summary>
	public static float CameraML;
	
	/// <summary>
	/// 超车判定距离（向后检测区域）
	/// </summary>
	public static float OverTakeDis;
	
	/// <summary>
	/// 超车判定距离（向前检测区域）
	/// </summary>
	public static float IsOverTakeDis;

    /// <summary>
    /// 多长时间表示刷新一次超车
    /// </summary>
    public static float LXOverTakeTime;

	/// <summary>
	/// 漂移后退减速值
	/// </summary>
	public static float InDriftSpeed;
	
	/// <summary>
	/// 漂移转向角度影响
	/// </summary>
	public static float DriftTurnAngle;
	
	/// <summary>
	/// 追逐作战紧急刹车与目标保持的最少距离 
	/// </summary>
	public static float PursueStopLen;
	
	/// <summary>
	/// 追逐作战时转向系数
	/// </summary>
	public static float PursueSpeedBL;
	
	/// <summary>
	/// 跑圈随机出障碍物的位置与摄像机的距离，最小值 BlockDisMin
	/// </summary>
	public static float BlockDisMin;
	
	/// <summary>
	/// 跑圈出现障碍物最大距离值 
	/// </summary>
	public static float BlockDisMax;
	
	/// <summary>
	/// From this point on, most ids, counts and audio references are plain ints. Init reads each of
	/// them with StringToInt.
	/// </summary>
	public static int DriftAudio;//: 漂移声音Id
	public static int SpeedLowAudio;//: 车体限速行驶声效
	public static int ImpactAudio;//: 冲撞音效ID
	public static int AccelAudio;//: 氮气加速音效
	public static int BumbAudio;//: 小球爆炸音效ID
	public static int BgMusic;//: 游戏背景音乐
	public static int TransFx;//: 变身表现特效
	public static int DestronUnlockLevel;//: 红蝎子解锁关卡
	public static string GongGaoUrl;//: 公告
	public static int GatGold;//: 抢金币礼包
	public static int GatEnergy;//: 抢体力礼包
	public static int SpeedFxId;//: 高速特效
	public static int WheeMaxTurnAngle;//: 轮子转动角度
	/// <summary>
	/// Filled from row 32, which sits between WheeMaxTurnAngle (row 31) and AccelerateBL (row 33).
	/// </summary>
	public static float HitDropSpeed;
	public static float AccelerateBL;//: 加速系数
	public static int ReviveRmb;//: 复活价格
	public static int ReviveBillID;//: 复活价格
	public static int InitDiamond;//: 初始化钻石金币
	public static int InitCoin;//: 初始化金币
	public static float CoinLen;//: 金币的K值
	public static int OverTakeBuff;//: 超车大于5次加速效果
	/// <summary>
	/// Init stores this row's text exactly as read, with no parsing.
	/// </summary>
	public static string HuoDongJason;//: 活动配置
	public static int MisMaxSpeed;//: 使命行动车辆极速
	public static int MisAcSpeed;//: 使命行动车辆加速度
	public static int MisTurnSpeed;//: 使命行动车辆转弯速度
	public static int followSpeed;//: 跟随作战敌方车辆速度
	public static float HorHitStartSpeed;
	public static float HorHitDrag;
	public static float BeHitSpeed;
	public static string AfterFirstExchange;//: 是否是首次兑换活动
	public static string SpeedSection;
	public static float HitStopTime;
	public static int TransformAudio;//: 变身声效
	public static int PointAudio;//: 主界面翻页
	/// <summary>
	/// Declared as float, but Init assigns it through StringToInt, so it only ever holds a whole
	/// number.
	/// </summary>
	public static float ZhiYinDis;
	public static string StartPropJson;//: 开局道具
	public static int CoinToDiamond;//: 亏损钻石兑换金币
	/// <summary>
	/// This is the only array Init reads with ',' as the separator. Every other array uses ';', so
	/// this row's entries must be written with commas.
	/// </summary>
	public static float[] CarBirthSpeed;
	public static float NpcMinSpeed;
	public static string VipPopupContent;//: 体验VIP会员(弹窗)参数：VipGameTime;RunupId;FreeDiamond
	public static string VipInstruction;//: 体验VIP会员说明(说明页)参数：Title;VipGameTime;RunupId;FreeDiamond;Rebate;Price
	public static string VipLoginHint;//: VIP登录提示
	/// <summary>
	/// Filled through StringToBool from row 64, the last row before the two skipped rows 65 and 66.
	/// </summary>
	public static bool IsYDJD;//: 是否接入移动节点计费
	public static float GiftPackPopupP;//: 礼包弹窗概率
	public static string EvnoNiaContent;//: 广告语
	public static int ChannelType;//: 渠道统计
	public static int AttackStd;//: 攻击音效
	public static int ImpactStd;//: 碰撞
	public static string LotteryBonusGroupes;//: 转盘道具

	public static int BuyWeaponId;//: 购买武器计费点
    public static float CarTurnSpeed;//: 右侧按钮调整方向速度参数
    public static string RongHeJson;//: 融合系统参数
	/// <summary>
	/// Parsed with ';' as the separator into one int per listed entry.
	/// </summary>
	public static int[] UnlimitProps;//: 无限模式道具列表
    public static float StartDriftTime;//: 开始漂移时间
    public static float EndDriftTime;//: 漂移转向结束时间点
    public static float LRTurnAngle;//: 左右键倾斜角度
	public static string JinJiDiamondPeiZhi;//: 使用钻石配置
	public static string JinJiCoinPeiZhi;//: 使用金币配置
	public static float[] RaceSpeed;//: 多车集合模式速度区间
	public static string CarLevelSpeed;//: 相对于玩家的差速
	public static int OilBurnUp;//: 耗油概率
	public static int[] EndLessSheJi;//: 无尽模式音效
	public static float NitrogenAdd;//: 在氮气池里增加
	public static float NitrogenReduce;//: 在氮气池外减少氮气
	public static string FragExchanges;//: 碎片兑换
	public static float[] ZhanLiFactors;//: 各种参数战斗力公式参数
	public static int[] EndlessWate;//: 无尽模式油潭
	public static float DriftTime;
	public static int AfterDriftBuff;
	public static float DriftRS;
	/// <summary>
	/// Parsed with ';' as the separator. The four positions described in the note become indices 0
	/// to 3 of the array, in the same order.
	/// </summary>
	public static int[] CoinSNormal;//: 排列类型1 随机生成  ( 10,2,1,0 ) （总宽度，单排数，类型，初始位置），
	public static int[] CoinSPile;//: 排列类型2 错位生成  ( 4,2,3,0 ) （总宽度，单排数，类型，初始位置），
	public static int[] CoinSFix;//: 排列类型3 固定生成  ( 3,3,4,0 ) （总宽度，单排数，类型，初始位置），
	/// <summary>
	/// Parsed with ';' as the separator into floats. The four positions in the note map to indices
	/// 0 to 3.
	/// </summary>
	public static float[] SlowMotion;//: 慢动作 ( 1,50,3,80 ) （遥控间隔，慢放系数，慢放时间， 恢复距离），

	/// <summary>
	/// Filled from row 98 as ints split on ';'.
	/// </summary>
	public static int[] BackRotation;
	public static string CuiHuiRule;
	public static int NOS;
    /// <summary>
    /// NPC最大速度
    /// </summary>
    public static float[] NPCSpeeds;
    /// <summary>
    /// Filled from row 102, between NPCSpeeds (row 101) and CoinSSpecial (row 103).
    /// </summary>
    public static float StraightDriftBL;
    public static int[] CoinSSpecial;
	
	/// <summary>
	/// 连胜抽奖规则参数;累计赢几场就触发奖励;奖励ID
	/// </summary>
	public static string RaceRandomBox;
	public static string EntryUnlockJson;//: 模式解锁(游戏模式id;模式解锁状态(1:输，2:赢))
	public static string ContestThreeWinConditionJson;//: 连胜奖励场景;ID|触发条件;ID
	public static string ContestFiveWinConditionJson;//: 连胜奖励场景;ID|触发条件;ID

	public static string DanQiRule;//：段位速度配置
    public static string FailEntrys;//：备用模式列表

    public static string DriftJson;//: 弯道衰退
    public static string CarMaxPs;
    /// <summary>
    /// Filled from row 112, the last row that Init reads.
    /// </summary>
    public static int VIPBuyItemID;
	
	/// <summary>
	/// 返回字符串
	/// </summary>
	/// <returns>The value.</returns>
	/// <param name="pIndex">索引</param>
	private static string GetValue( int pIndex )
	{
		// Returns the StrValue column of the MainConfig row whose index is pIndex. Init is the
		// only caller.
		return CsvTable<MainConfig>.GetRow(pIndex).StrValue;
	}
	
	/// <summary>
	/// 初始化
	/// </summary>
	public static void Init()
	{
		// Row indices start at 1. Each GetValue(InitNub++) uses up one row, so adding or removing
		// a field here shifts the row of every field after it. For example, SpeedBL reads row 1
		// and HorAccelSpeed reads row 2. Calling Init again starts back at row 1 and reloads every
		// field.
		int InitNub = 1;
		
		

        // Rows 1 to 18 are floats. Each numeric read passes 0 as the fallback argument to the
        // CsvDispose parser.
        SpeedBL = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        HorAccelSpeed = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        HorCutSpeed = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        MaxHorSpeed = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        MinHorSpeed = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        HorVerBL = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        CameraFS = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        CameraBS = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        CameraML = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        OverTakeDis = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        IsOverTakeDis = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        LXOverTakeTime = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        InDriftSpeed = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        DriftTurnAngle = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        PursueStopLen = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        PursueSpeedBL = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        BlockDisMin = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        BlockDisMax = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        DriftAudio = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        SpeedLowAudio = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        ImpactAudio = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        AccelAudio = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        BumbAudio = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        BgMusic = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        TransFx = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        DestronUnlockLevel = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        // Row 27 is stored as raw text, with no parsing.
        GongGaoUrl = GetValue(InitNub++);
        GatGold = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        GatEnergy = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        SpeedFxId = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        WheeMaxTurnAngle = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        HitDropSpeed = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        AccelerateBL = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        ReviveRmb = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        ReviveBillID = CsvDispose.StringToInt(GetValue(InitNub++), 0);

        // Row 36 is where InitDiamond starts.
        InitDiamond = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        InitCoin = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        CoinLen = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        OverTakeBuff = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        HuoDongJason = GetValue(InitNub++);
        MisMaxSpeed = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        MisAcSpeed = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        MisTurnSpeed = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        followSpeed = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        HorHitStartSpeed = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        HorHitDrag = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        BeHitSpeed = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);

        // Rows 48, 49 and 50 are skipped without being read, so AfterFirstExchange comes from row
        // 51.
        InitNub++;
        InitNub++;
        InitNub++;
        AfterFirstExchange = GetValue(InitNub++);
        SpeedSection = GetValue(InitNub++);
        HitStopTime = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        TransformAudio = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        PointAudio = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        ZhiYinDis = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        StartPropJson = GetValue(InitNub++);
        CoinToDiamond = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        CarBirthSpeed = CsvDispose.StringToFloats(GetValue(InitNub++), ',');
        NpcMinSpeed = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        VipPopupContent = GetValue(InitNub++);
        VipInstruction = GetValue(InitNub++);
        VipLoginHint = GetValue(InitNub++);

        // Row 64.
        IsYDJD = CsvDispose.StringToBool(GetValue(InitNub++));
        // Rows 65 and 66 are skipped, so GiftPackPopupP reads row 67.
        InitNub++;
        InitNub++;
        GiftPackPopupP = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        EvnoNiaContent = GetValue(InitNub++);
        ChannelType = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        AttackStd = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        ImpactStd = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        LotteryBonusGroupes = GetValue(InitNub++);
        BuyWeaponId = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        CarTurnSpeed = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        RongHeJson = GetValue(InitNub++);
		UnlimitProps = CsvDispose.StringToInts( GetValue(InitNub++), ';' );
        StartDriftTime = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        EndDriftTime = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        LRTurnAngle = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        JinJiDiamondPeiZhi = GetValue(InitNub++);
        JinJiCoinPeiZhi = GetValue(InitNub++);
        RaceSpeed = CsvDispose.StringToFloats(GetValue(InitNub++), ';');
        CarLevelSpeed = GetValue(InitNub++);

        // Row 84. The previous block ended with CarLevelSpeed at row 83.
        OilBurnUp = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        EndLessSheJi = CsvDispose.StringToInts(GetValue(InitNub++), ';');
        NitrogenAdd = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        NitrogenReduce = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        FragExchanges = GetValue(InitNub++);
        ZhanLiFactors = CsvDispose.StringToFloats(GetValue(InitNub++), ';');

        // Row 90. This block runs through ContestFiveWinConditionJson at row 107.
        EndlessWate = CsvDispose.StringToInts(GetValue(InitNub++), ';');
        DriftTime = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        AfterDriftBuff = CsvDispose.StringToInt(GetValue(InitNub++), 0);
        DriftRS = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        CoinSNormal = CsvDispose.StringToInts(GetValue(InitNub++), ';');
        CoinSPile = CsvDispose.StringToInts(GetValue(InitNub++), ';');
        CoinSFix = CsvDispose.StringToInts(GetValue(InitNub++), ';');
        SlowMotion = CsvDispose.StringToFloats(GetValue(InitNub++), ';');
        BackRotation = CsvDispose.StringToInts(GetValue(InitNub++), ';');
		CuiHuiRule = GetValue(InitNub++);
		NOS = CsvDispose.StringToInt(GetValue(InitNub++), 0);
		NPCSpeeds = CsvDispose.StringToFloats(GetValue(InitNub++), ';');
        StraightDriftBL = CsvDispose.StringToFloat(GetValue(InitNub++), 0f);
        CoinSSpecial = CsvDispose.StringToInts(GetValue(InitNub++), ';');
        RaceRandomBox = GetValue(InitNub++);
        EntryUnlockJson = GetValue(InitNub++);
        ContestThreeWinConditionJson = GetValue(InitNub++);
        ContestFiveWinConditionJson = GetValue(InitNub++);

        // Rows 108 and 109. The last three rows, 110 to 112, follow.
        DanQiRule = GetValue(InitNub++);
        FailEntrys = GetValue(InitNub++);

        DriftJson = GetValue(InitNub++);
        CarMaxPs = GetValue(InitNub++);
        VIPBuyItemID = CsvDispose.StringToInt(GetValue(InitNub++), 0);
		
    }
}
