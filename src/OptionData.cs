using UnityEngine;

/// <summary>
/// Value type; default has choice 0 and a null content.
/// </summary>
public struct OptionData
{
    /// <summary>
    /// 选择对话序号
    /// </summary>
    public int choice;

    /// <summary>
    /// 选择的内容
    /// </summary>
    public string content;
}
