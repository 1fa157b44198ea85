/// <summary>
/// Animation steps None, ScaleIn, Stay and Disappear, numbered 0 to 3.
/// </summary>
public enum MPAnimStep
{
    None = 0,
    ScaleIn = 1,
    Stay = 2,
    Disappear = 3
}
