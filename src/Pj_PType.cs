/// <summary>
/// Ids of the part properties (PeiJianProperty rows, the keys of OwnCar.improves).
/// </summary>
public static class Pj_PType
{
    public const int ms = 1;
    public const int acc = 2;
    public const int danqi = 3;
    public const int hp = 4;
    public const int oil = 5;
    public const int oilsave = 6;
    public const int ot = 7;
    public const int danqifill = 8;
}
