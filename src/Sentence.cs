using UnityEngine;

/// <summary>
/// All fields are strings and are null in a default instance.
/// </summary>
public struct Sentence
{
    /// <summary>
    /// 内容
    /// </summary>
    public string msg;
    /// <summary>
    /// 表情图片名
    /// </summary>
    public string img;
    /// <summary>
    /// 图集名称
    /// </summary>
    public string altas;

    /// <summary>
    /// 说话镜头角度
    /// </summary>
    public string side;
}
