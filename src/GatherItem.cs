/// <summary>
/// Counts collected items of one id against a target; Finish is true once curCount reaches or
/// passes it.
/// </summary>
public class GatherItem
{

    public int itemId;
    public int targetCount;
    public int curCount;

    public GatherItem(int pItemId, int pTarget)
    {
        curCount = 0;
        itemId = pItemId;
        targetCount = pTarget;
    }

    public bool Finish()
    {
        return curCount >= targetCount;
    }
}
