using UnityEngine;

public enum StoryType
{
    /// <summary>
    /// SotryJQ is 0 and is the default; spelling as it stands.
    /// </summary>
    SotryJQ = 0, //剧情

    GKStart = 1, //关卡开始即将 说话全部依次结束后即将广告前
    GKEnd = 2,   //关卡结束即将 说话全部依次结束后即将结算前

    UIOpen = 3, //UI界面打开
    UIClose = 4,//UI界面关闭
    StoryGK = 5,//击败后说话结束后，关卡开始广告前
    EnterMainUi = 6,//进入主界面触发事件
    ModeManual = 7 //非强制引导触发
};
