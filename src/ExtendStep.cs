/// <summary>
/// Steps In, Stay1, Move and then None, numbered 0 to 3.
/// </summary>
public enum ExtendStep
{
    In,
    Stay1,
    Move,
    None
};
