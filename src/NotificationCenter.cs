/*
 * Event hub keyed by name: eventTable maps each notification name to a multicast MyEventHandler
 * delegate. AddEventHandler and RemoveEventHandler combine and remove delegates under a name, and
 * PostNotification invokes whatever is stored. NotificationCenter is a lazily created singleton
 * whose constructor registers the names GameOver and ScoreAdd.
 */
using System;
using System.Collections.Generic;

public class EventArgsData : EventArgs
{
    /// <summary>
    /// Never assigned, so it is null, and the shorter PostNotification overloads pass null as the
    /// event data.
    /// </summary>
    public static readonly new EventArgsData Empty;
    private object[] args;

    public EventArgsData(params object[] o)
    {
        this.args = o;
    }

    public object[] Args
    {
        get { return this.args; }
    }
}
public abstract class INotificationCenter
{
    protected Dictionary<string, MyEventHandler> eventTable;
    protected INotificationCenter()
    {
        this.eventTable = new Dictionary<string, MyEventHandler>();
    }
    public void PostNotification(string name)
    {
        PostNotification(name, null, EventArgsData.Empty);
    }
    public void PostNotification(string name, object sender)
    {
        PostNotification(name, sender, EventArgsData.Empty);
    }
    public void PostNotification(string name, object sender, EventArgsData e)
    {
        // The indexer throws KeyNotFoundException for a name that was never put in the table.
        if(eventTable[name]!=null)
        {
            eventTable[name](sender,e);
        }
    }
    public void AddEventHandler(string name,MyEventHandler handler)
    {
        // += reads the entry first, so it also needs an existing key; a null entry combines into
        // just the new handler.
        eventTable[name]+=handler;
    }
    public void RemoveEventHandler(string name, MyEventHandler handler)
    {
        // Removing the last handler leaves null under the name, which PostNotification then skips.
        eventTable[name] -= handler;
    }
}
public class NotificationCenter : INotificationCenter
{
    private static INotificationCenter singleton;
    private NotificationCenter()
    {
        // The event fields are null here, so both keys exist with null values, and that is enough
        // for adding handlers and posting under these names.
        this.eventTable["GameOver"] = this.GameOver;
        this.eventTable["ScoreAdd"] = this.ScoreAdd;
    }
    private event MyEventHandler GameOver;
    private event MyEventHandler ScoreAdd;
    public static INotificationCenter GetInstance()
    {
        if(singleton==null)
        {
            singleton = new NotificationCenter();
        }
        return singleton;
    }
}
