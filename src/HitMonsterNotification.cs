/// <summary>
/// Lazily created singleton that maps the keys HitEnter, HitStay and HitExit in the inherited
/// eventTable to its private events; the table receives the delegates as they stand at
/// construction, when no handlers are attached.
/// </summary>
public class HitMonsterNotification : INotificationCenter
{
    private static HitMonsterNotification singleton;

    private HitMonsterNotification()
    {
        this.eventTable["HitEnter"] = this.HitEnter;
        this.eventTable["HitStay"] = this.HitStay;
        this.eventTable["HitExit"] = this.HitExit;
    }

    private event MyEventHandler HitEnter;

    private event MyEventHandler HitExit;

    private event MyEventHandler HitStay;

    public static HitMonsterNotification GetInstance()
    {
        if (singleton == null)
        {
            singleton = new HitMonsterNotification();
        }
        return singleton;
    }

}
