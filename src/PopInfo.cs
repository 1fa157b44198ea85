/// <summary>
/// 提示框消息体
/// </summary>
public class PopInfo
{
    /// <summary>
    /// Plain holder for a popup's title and body text.
    /// </summary>
    public string title;
    public string content;
}
