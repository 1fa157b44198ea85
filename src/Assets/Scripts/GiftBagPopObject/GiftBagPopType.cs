namespace Assets.Scripts.GiftBagPopObject
{
    /// <summary>
    /// 游戏内部弹出界面类型
    /// </summary>
    public enum GiftBagPopType
    {
        /// <summary>
        /// -1 marks a user opt-out; the kinds of popup start at 1.
        /// </summary>
        DontShow = -1, //用户设置的不会弹出
        GKStart = 1,//关卡开始即将 说话全部依次结束后即将广告前
        GKEnd = 2,//关卡结束即将 说话全部依次结束后即将结算前
        UIOpen = 3, //UI界面打开
        UIClose = 4,//UI界面关闭
        /// <summary>
        /// Values 1 to 4 share names and values with StoryType members.
        /// </summary>
        AfterStoryUIOpen = 5,//剧情完成后直接弹出礼包界面
        Other = 6//剧情完成后直接弹出自定义的界面
    }
}
