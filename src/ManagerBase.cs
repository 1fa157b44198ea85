/// <summary>
/// Base of the game's managers. Each manager is a plain singleton; Manager.Init calls Init on each
/// of them once at start-up, in the order their data needs.
/// </summary>
public class ManagerBase
{
    public virtual void Init()
    {
    }
}
