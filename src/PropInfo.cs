/// <summary>
/// Id and count pair for a granted prop; the two subclasses add nothing to it.
/// </summary>
public class PropInfo
{
    public PropInfo()
    {

    }
    public int PropId { get; set; }
    public int PropCount { get; set; }
}
public class FixPropInfo : PropInfo
{
    public FixPropInfo()
    {

    }
}
public class RanPropInfo : PropInfo
{
    public RanPropInfo()
    {

    }
}
