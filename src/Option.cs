using UnityEngine;

/// <summary>
/// 选项
/// </summary>
public class Option : MonoBehaviour
{
    #region 字段

    /// <summary>
    /// 队伍Label
    /// </summary>
    public UILabel label;
    #endregion

    #region 属性

    /// <summary>
    /// 选择
    /// </summary>
    public int choice { get; private set; }

	#endregion

	#region 事件

	/// <summary>
	/// 当点击时
	/// </summary>
	public event System.Action<int> onClick;
    #endregion

    /// <summary>
    /// 唤醒
    /// </summary>
    void Awake()
    {
    }

    #region 设置器

    /// <summary>
    /// Write-only; writes straight into the label.
    /// </summary>
    public string content {
		set { label.text = value;}
	}
	#endregion

    /// <summary>
    /// 设置内容
    /// </summary>
    /// <param name="info">消息</param>
    /// <param name="choice">队伍</param>
    public void Set(string info, int choice)
    {
        this.content = info;
        // Set last, so the stored choice is the one passed to onClick.
        this.choice = choice;
    }

	/// <summary>
	/// 设置
	/// </summary>
	/// <param name="data">选项数据</param>
	public void Set(OptionData data)
	{
		Set(data.content, data.choice);
	}

	#region 响应

	/// <summary>
	/// 当点击时
	/// </summary>
	public void OnClick()
    {
        // Raises the stored choice number, not the option's index in the list.
        if (onClick != null) onClick(this.choice);
    }

	#endregion
}
