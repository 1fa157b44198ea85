

//玩家选择武器或升级武器通知类
public class RechangeWeaponNotification : INotificationCenter {
    private static RechangeWeaponNotification singleton;

	/// <summary>
	/// Binds the Rechange, Selected and Upgrade names in the inherited eventTable to these events,
	/// so handlers that are added by name reach them.
	/// </summary>
	private RechangeWeaponNotification(){
		eventTable ["Rechange"] = Rechange;
		eventTable["Selected"] = Selected;
		eventTable ["Upgrade"] = Upgrade;
	}

	private event MyEventHandler Rechange;
	private event MyEventHandler Selected;
	private event MyEventHandler Upgrade;

	/// <summary>
	/// Lazily creates the single shared instance on the first call.
	/// </summary>
	public static RechangeWeaponNotification GetInstance(){
        if (singleton == null)
        {
            singleton = new RechangeWeaponNotification();
        }
		return singleton;
	}
	
}
