using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 对掉落的配件进行展示处理
/// </summary>
public class DropedPJPresent : MonoBehaviour
{
	/// <summary>
	/// 预制的物体
	/// </summary>
	public GameObject prefab;
	/// <summary>
	/// ep s2
	/// </summary>
	[HideInInspector]
	public Transform center;

	/// <summary>
	/// 掉落的配件存放列表
	/// </summary>
	List<DropedPJ> pjs;
	/// <summary>
	/// 本地位置
	/// </summary>
	Vector3 localPos;
	/// <summary>
	/// 物品的2D宽度
	/// </summary>
	int width;
	/// <summary>
	/// 加载掉落页面的释放方法
	/// </summary>
	/// <param name="center">中间Transform</param>
	/// <param name="width">2D物体的宽度</param>
	public void Load(Transform center, int width)
	{
		this.center = center;
		this.width = width;
	}

	/// <summary>
	/// 展示掉落的配件
	/// </summary>
	/// <param name="pjProps">奖励中配件信息列表</param>
	/// <param name="start">物品没有居中的时候 从左侧出现的起始位置</param>
	public void Show(List<int> pjProps, ref float start)
	{
		if (pjs == null)
		{
			pjs = new List<DropedPJ>(2);
		}

		// The list is created before the empty check, so OnDisable always has a list once Show has
		// been called.
		if (pjProps.Count <= 0) return;

		Debug.Log(string.Format("掉落了{0}个配件", pjProps.Count));

		localPos = Vector3.zero;
		int index;
		for (int i = 0; i < pjProps.Count; i++)
		{
			index = pjProps[i];
			Prop row = CsvTable<Prop>.GetRow(index);
			// The prop's Value must parse as a part id; rows that do not parse are skipped and
			// take no slot.
			if (!int.TryParse(row.Value, out index))
			{
				continue;
			}
			// Inactive entries are reused, since OnDisable deactivates them all.
			DropedPJ j = pjs.Find(one => !one.gameObject.activeSelf);
			if (j == null)
			{
				//创建游戏实体对象
				GameObject go = NGUITools.AddChild(center.gameObject, prefab);
				j = go.GetComponent<DropedPJ>();
				pjs.Add(j);
			}
			j.gameObject.SetActive(true);
			j.Reflesh(index);
			localPos.x = start;
			// start is passed by ref so the caller can keep placing items after the parts; two
			// parts of width 100 starting at 0 sit at 0 and 100, and start ends at 200.
			start += width;
			j.transform.localPosition = localPos;
		}
	}

	void OnDisable()
	{
		if (pjs == null) return;
		foreach (var item in pjs)
		{
			item.gameObject.SetActive(false);
		}
	}
}
