using System.Collections.Generic;

/// <summary>
/// One reward chest: its id and the props inside.
/// </summary>
public class RewardProp
{
    public int Id;
    public List<PropInfo> PropList = new List<PropInfo>();
}
