/// <summary>
/// Separator characters of the track data.
/// </summary>
public class ConstString
{
    // 逗号
    public const char DOUHAO = ',';
}
