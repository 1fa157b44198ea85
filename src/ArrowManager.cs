public class ArrowManager
{
    /// <summary>
    /// Count of store items shown, read by the arrow controller; it must be set before arrows are
    /// used.
    /// </summary>
    public static int StoreItemNum = 0;
}
