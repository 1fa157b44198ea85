using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// RegisterEvent runs once from the EventManager constructor and currently registers nothing.
/// </summary>
public class EventDispose
{
    /// <summary>
    /// 注册所有事件
    /// </summary>
    public static void RegisterEvent()
    {
    }
}


/// <summary>
/// 事件数据
/// </summary>
public class EventData
{
    /// <summary>
    /// 事件参数
    /// </summary>
    public object[] args;

    /// <summary>
    /// 事件回调函数列表
    /// </summary>
    public List<EventHandle> eventHandleList;

    /// <summary>
    /// 构造函数
    /// </summary>
    public EventData()
    {
        this.eventHandleList = new List<EventHandle>();
    }

    /// <summary>
    /// 触发事件
    /// </summary>
    /// <param name="pEventArgs"></param>
    public void TriggerEvent(object[] pEventArgs, bool pSaveLastArgs)
    {
        // Only a trigger that asks to save keeps its arguments; any other trigger clears them, so
        // late registrants see the most recent saved state or null.
        if (pSaveLastArgs)
        {
            this.args = pEventArgs;
        }
        else
        {
            this.args = null;
        }
        // Handlers are run in registration order. Adding or removing a handler for this key from
        // inside a handler takes effect from the next trigger.
        foreach (EventHandle hEventHandle in this.eventHandleList.ToArray())
        {
            //如果事件回调函数不存在，则继续
            if (hEventHandle == null)
            {
                continue;
            }
            //触发事件
            hEventHandle(pEventArgs);
        }
    }
}
/// <summary>
/// 事件管理器。
/// </summary>
public class EventManager : ManagerBase
{
    /// <summary>
    /// 事件集合
    /// EventKey : 事件类型
    /// EventData : 一个事件可以对应多个回调函数
    /// </summary>
    private Dictionary<EventKey, EventData> m_EventDict;

    /// <summary>
    /// 实例
    /// </summary>
    public static readonly EventManager Instance = new EventManager();

    /// <summary>
    /// 构造函数
    /// </summary>
    public EventManager()
    {
        // Keys are added lazily, on first trigger or registration, so a key need not be declared
        // before use.
        this.m_EventDict = new Dictionary<EventKey, EventData>();
        EventDispose.RegisterEvent();
    }

    /// <summary>
    /// 触发事件
    /// </summary>
    /// <param name="pEventKey">事件名称</param>
    public static void TriggerEvent(EventKey pEventKey, bool pSaveLastArgs = false, params object[] pArgs)
    {
        Instance._TriggerEvent(pEventKey, pSaveLastArgs, pArgs);
    }

    /// <summary>
    /// 注册事件
    /// </summary>
    /// <param name="pEventType">事件类型</param>
    /// <param name="pEventHandle">事件函数</param>
    public static void RegisterEvent(EventKey pEventKey, EventHandle pEventHandle, bool pTriggerRightNow = false, params object[] pDefault)
    {
        Instance._RegisterEvent(pEventKey, pEventHandle, pTriggerRightNow, pDefault);
    }
    /// <summary>
    /// 移除事件
    /// </summary>
    /// <param name="pEventKey">事件名称</param>
    /// <param name="pEventHandle">事件</param>
    public static void RemoveEvent(EventKey pEventKey, EventHandle pEventHandle)
    {
        Instance._RemoveEvent(pEventKey, pEventHandle);
    }
    /// <summary>
    /// 触发事件
    /// </summary>
    /// <param name="pEventKey">事件名称</param>
    private void _TriggerEvent(EventKey pEventKey, bool pSaveLastArgs, object[] pEventArgs)
    {
        EventData lEventData = null;
        // Triggering a key that nobody has registered still creates its entry, so its saved
        // arguments are ready for later registrants.
        this.m_EventDict.TryGetValue(pEventKey, out lEventData);
        //如果事件不存在，则创建事件
        if (lEventData == null)
        {
            lEventData = new EventData();
            this.m_EventDict.Add(pEventKey, lEventData);
        }
        lEventData.TriggerEvent(pEventArgs, pSaveLastArgs);
    }

    /// <summary>
    /// 注册事件
    /// </summary>
    /// <param name="pEventKey">事件类型</param>
    /// <param name="pEventHandle">事件函数</param>
    private void _RegisterEvent(EventKey pEventKey, EventHandle pEventHandle, bool pTriggerRightNow, object[] pDefault)
    {
        //如果事件回调函数不存在，则继续
        if (pEventHandle == null)
        {
            return;
        }

        //获取事件
        EventData lEventData = null;
        this.m_EventDict.TryGetValue(pEventKey, out lEventData);

        //如果事件存在，则使用其最后保存的参数
        if (lEventData != null)
        {
            // An existing entry's saved arguments replace the caller's defaults, even when they
            // are null; the defaults apply only on the very first registration of the key.
            pDefault = lEventData.args;
        }

        //如果事件不存在，则创建事件
        if (lEventData == null)
        {
            lEventData = new EventData();
            this.m_EventDict.Add(pEventKey, lEventData);
        }

        //检查事件函数是否已经存在，如果存在则输出错误
        if (lEventData.eventHandleList.Contains(pEventHandle))
        {
            Debug.LogError("不能重复注册事件回调函数:EventKey = " + pEventKey + ", Class = " + pEventHandle.Target);
            return;
        }

        //注册事件函数
        lEventData.eventHandleList.Add(pEventHandle);
           
        if (!pTriggerRightNow)
            return;
        // Fires at once with the saved or default arguments so a late listener can catch up; the
        // handler is already in the list at this point.
        pEventHandle(pDefault);
    }


    /// <summary>
    /// 移除事件
    /// </summary>
    /// <param name="pEventKey">事件名称</param>
    /// <param name="pEventHandle">事件</param>
    private void _RemoveEvent(EventKey pEventKey, EventHandle pEventHandle)
    {
        EventData lEventData = null;
        this.m_EventDict.TryGetValue(pEventKey, out lEventData);
        if (lEventData == null)
        {
            return;
        }
        // Removing a handler that was never registered does nothing, and the key's entry with its
        // saved arguments stays in place.
        lEventData.eventHandleList.Remove(pEventHandle);
    }
}
