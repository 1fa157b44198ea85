using UnityEngine;

/// <summary>
/// 掉落 获得的配件
/// </summary>
public class DropedPJ : PJIcon
{
	/// <summary>
	/// 显示配件名称的标签
	/// </summary>
	public UILabel lbDes;
	/// <summary>
	/// 在外部调用 动态加载掉落配件
	/// </summary>
	/// <param name="id">配件ID</param>
	public void Reflesh(int id)
	{        
		// Size 100 is passed to SetIcon; the name comes from the row it returns.
		string name = SetIcon(id, 100).Name;
		lbDes.text = name;
	}
}
