using UnityEngine;
/// <summary>
/// No explicit values, so each member's number depends on its position; add new members only at the
/// end if these values are stored or sent.
/// </summary>
public enum ActionType
{
    Talk,       //说话
    Ask,        //询问
    Active,    //通过界面上的按钮激活事件
    UI,     //打开UI界面
    UIHide,     //关闭UI界面
    UIEven,     //UI模式下才执行的事件
    NearNpc,    //靠近某NPC开始执行
    /// <summary>
    /// Kept in place even though unused, so the values of later members do not shift.
    /// </summary>
    OverTake,   //超越某NPC（暂时无用）
    Pause,      //暂停游戏
    UIEnable,   //UI界面上的某个独立UI元素关闭
    WOpenUI,    //打开本地窗口例如奖励界面
    WaitTDown,  //等待倒计时状态，用于以后可能会有的等待某个奖励领取完再播放下面剧情对话
    Trial,      //试驾某骑手给出的车，目前只有车要这么干
    GiftBag,    //礼包弹出界面
    FailGK,     //必须失败某关
	GameCamera, //游戏镜头用于退出势力分布等镜头
	CgCamera,   //游戏中使用CG动画相机
    CgMove,     //CG角色动画
    Audio,      //播放音效
    Fx,         //播放特效
    DeleteCg,   //动画剧情中直接删除某个CG模型
    Gradual,    //CG剧情中让模型渐渐出现或消失
    PlayAni,    //CG角色动作播放
    BackScene,  //关卡开始前动画
    CamerShake,  //镜头震动
    OverStory,   //剧情结束
    RemainTime,     //剩余时间到达
    CreateProp,     //创造预置物
    LockExit,      //锁住绿色箭头
    OpenKey,      //开启某钥匙
    TryoutCar,    //试驾棚 目前只有车展会有
    Rename,    //改名弹出
    CameraAni,  //镜头动画播放
    GiftPay,      //dialogue礼包
    /// <summary>
    /// Last member; append new ones after it.
    /// </summary>
    UIAni,      //UI动画播放      

};

/// <summary>
/// 对话/旁白 Chat/Narration
/// </summary>
/// 
public enum Dialogue
{
    /// <summary>
    /// Implicit values from 0 in declaration order.
    /// </summary>
    Aside,
    Monologue,
    Options,
    Guide
};


/// <summary>
/// 结束对话类型
/// </summary>
public enum EndDialogueType
{
    /// <summary>
    /// Touch is 0, the default value.
    /// </summary>
    Touch,
    Auto
}; 
