/*
 * Builds a list of clickable options from a spawn pool and relays their clicks. Start looks up the
 * pool and prefab by name, finds the table if none is assigned and generates three options.
 * GenerateOptions spawns one pooled widget per entry, and OnClickOption forwards each choice to
 * this component's own onClick. Unload returns every recorded widget to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 选项 UI类
/// </summary>
public class UIOption : MonoBehaviour
{
    PathologicalGames.SpawnPool pool;
    Transform prefab;
    List<Transform> widgets;

    public string prefabName = "Option";
    public string poolName = "UIPool";
	/// <summary>
	/// 选择表格
	/// </summary>
	public UITable table;

    /// <summary>
    /// 加载
    /// </summary>
    void Start()
	{
		pool = PathologicalGames.PoolManager.Pools[poolName];
        prefab = pool.prefabs[prefabName];

		if (table == null)
		{
			// Used only when the inspector leaves table empty; it expects a child named Table that
			// holds a UITable.
			table = transform.Find("Table").GetComponent<UITable>();
		}

        OptionData[] datas = new OptionData[3];
        datas[0].choice = 1;
        datas[0].content = "choose to follow";
        datas[1].choice = 2;
        datas[1].content = "kill the enemey";
        datas[2].choice = 3;
        datas[2].content = "screaming and escape!";

        GenerateOptions(datas);
	}

    /// <summary>
    /// 每帧被调用一次
    /// </summary>
	void Update()
    {

    }

    /// <summary>
    /// 生成选项方法
    /// </summary>
    /// <param name="datas">选项数据类型数组</param>
    public void GenerateOptions(OptionData[] datas)
    {
        if (widgets == null)
        {
            widgets = new List<Transform>(datas.Length);
        }

        for (int i = 0; i < datas.Length; i++)
        {
            Transform trans = pool.Spawn(prefab);
            Addchild(trans, table.transform);
            // Names follow the array order, so entries 0 to 2 become Option0 to Option2.
            trans.gameObject.name = "Option" + i;
            Option opt = trans.GetComponent<Option>();
            // Subscribes on every spawn, first removing any earlier subscription a pooled
            // instance may still hold.
            opt.onClick -= OnClickOption;
            opt.onClick += OnClickOption;
            opt.Set(datas[i]);
            widgets.Add(trans);
        }
        // Flags the UITable to lay out its children again, which places the new options.
        table.repositionNow = true;
    }

	/// <summary>
	/// 添加子对象
	/// </summary>
	/// <param name="child">子Transform</param>
	/// <param name="parent">父Transform</param>
	void Addchild(Transform child, Transform parent)
    {
        child.parent = parent;
        child.localPosition = Vector3.zero;
        child.localRotation = Quaternion.identity;
        child.localScale = Vector3.one;
        // Copies the parent's layer so the option is drawn and raycast together with the rest of
        // the UI under that parent.
        child.gameObject.layer = parent.gameObject.layer;
    }

    #region 响应

    /// <summary>
    /// 当点击选项时
    /// </summary>
    /// <param name="choice">选择</param>
    void OnClickOption(int choice)
    {
        // If no listener is attached, a click does nothing.
        if (onClick != null)
        {
            onClick(choice);
        }
    }

    /// <summary>
    /// 当点击选项时
    /// </summary>
    public event System.Action<int> onClick;
    #endregion

    public void Unload()
    {
        for (int i = 0; i < widgets.Count; i++)
        {
            pool.Despawn(widgets[i]);
        }
    }
}
