/// <summary>
/// Boss事件中心: a boss registers its listener type when it is created and removes it when it
/// dies; the boss posts OnReady, OnSetData, OnEnterFinish, OnHurt, OnLeave and OnDie here.
/// </summary>
public class BossEventNotificationCenter : INotificationCenter
{
    private static BossEventNotificationCenter singleton;
    private bool m_HasListener;

    private BossEventNotificationCenter()
    {
        ResetTable();
    }

    public static BossEventNotificationCenter GetInstance()
    {
        if (singleton == null)
        {
            singleton = new BossEventNotificationCenter();
        }
        return singleton;
    }

    private void ResetTable()
    {
        eventTable.Clear();
        eventTable["OnReady"] = null;
        eventTable["OnSetData"] = null;
        eventTable["OnEnterFinish"] = null;
        eventTable["OnHurt"] = null;
        eventTable["OnLeave"] = null;
        eventTable["OnDie"] = null;
    }

    /// <summary>
    /// 注册Boss监听
    /// </summary>
    public void AddEventNotificationCenter(BossListenerType pListenerType)
    {
        m_HasListener = true;
    }

    /// <summary>
    /// 移除Boss监听 and every handler added for it.
    /// </summary>
    public void RemoveEventNotificationCenter()
    {
        m_HasListener = false;
        ResetTable();
    }

    /// <summary>
    /// 是否存在监听
    /// </summary>
    public bool isExitListener()
    {
        return m_HasListener;
    }
}
