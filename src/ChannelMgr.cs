

/// <summary>
/// 渠道控制 
/// </summary>
public class ChannelMgr : ManagerBase
{

    public static readonly ChannelMgr Instance = new ChannelMgr();
    /// <summary>
    /// 渠道标识
    /// </summary>
    private ChannelType m_ChannelType;

    /// <summary>
    /// 取得渠道的标识
    /// </summary>
    public static ChannelType GetChannelType()
    {
        return Instance.m_ChannelType;
    }

    /// <summary>
    /// 内部初始化处理
    /// </summary>
    public override void Init()
    {
        base.Init();
        // The configured integer is cast directly to the enum, so its values must match the enum's
        // members.
        m_ChannelType = (ChannelType)Config.ChannelType;
    }

}
