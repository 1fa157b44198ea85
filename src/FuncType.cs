/// <summary>
/// Three function kinds, Girls, Unlimit and JinJi, numbered 1 to 3.
/// </summary>
public enum FuncType
{
    Girls = 1,
    Unlimit = 2,
    JinJi = 3
}
