using UnityEngine;

/// <summary>
/// 少数个数 的标签
/// </summary>
public class NotifyCount
{
	/// <summary>
	/// 显示的标签
	/// </summary>
	UILabel lbCount;
	/// <summary>
	/// 个数 的最大值
	/// </summary>
	public int max;
	/// <summary>
	/// 组件的组对象
	/// </summary>
	GameObject group;
	/// <summary>
	/// 无限个数
	/// </summary>
	bool isInfinite;

	/// <summary>
	/// A negative max means no upper limit on the shown number.
	/// </summary>
	public NotifyCount(UILabel lbCount, int max = -1)
	{
		isInfinite = max < 0;
		this.max = max;
		this.lbCount = lbCount;
		group = lbCount.cachedTransform.parent.gameObject;
	}

	/// <summary>
	/// 获取或设置 数量
	/// </summary>
	/// <value>The count.</value>
	public int count
	{
		get { return valueLab; }
		set
		{
			// The raw value is stored before clamping, so the getter can return more than max
			// while the label shows at most max.
			valueLab = value;
			// Zero or negative hides the whole parent group instead of showing "0".
			bool show = value > 0;
			group.SetActive(show);
			if (show)
			{
				if (!isInfinite)
				{
					// With max 99, a count of 150 reads "99" on the label but count still returns
					// 150.
					value = Mathf.Clamp(value, 0, max);
				}
				lbCount.text = value.ToString();
			}
		}
	}

	/// <summary>
	/// 标签的值
	/// </summary>
	int valueLab = 0;
}
