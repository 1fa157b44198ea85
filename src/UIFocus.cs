/*
 * Caches, for each UI name, the buttons and listener colliders under that UI so they can be
 * enabled or disabled together. The last node switched becomes the target for changes to single
 * buttons.
 */
using System.Collections.Generic;

using UnityEngine;

// ui聚焦的节点，用来保存UI聚焦、解除聚焦
public class UIFocusNode
{
    public UIButton[] btns;

    public Collider[] cols;

    public void On(bool value)
    {
        for (int i = 0; i < btns.Length; i++)
        {
            // The null checks skip entries whose objects have been destroyed since they were
            // recorded.
            if (btns[i] != null)
			{
				btns[i].isEnabled = value;
			}
        }
        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i] != null)
			{
				cols[i].enabled = value;
			}
        }
    }

	public void EnableBtn(string name, bool enable)
	{
		for (int i = 0; i < btns.Length; i++)
		{
			// Every button whose GameObject name matches is changed, not just the first one.
			if (btns[i].name == name)
			{
				btns[i].isEnabled = enable;
			}
		}
	}
}

// 处理UI界面焦点转移
// 问题角色转界面按钮不触发
// 根源是：集团控件都是挂在UI上，会绑定UI事件，无法绑定其他对象的事件
// 解决方案:使ui上有不会绑定的物体
public class UIFocus
{
    private UIFocus()
    {
        dic = new Dictionary<string, UIFocusNode>();
    }
    public static readonly UIFocus instance = new UIFocus();

	public static UIFocusNode current = null;

    private Dictionary<string, UIFocusNode> dic;

    private void Record(UIBase ui)
    {
        UIFocusNode node = new UIFocusNode();
        // Passing true includes inactive children, so controls that were hidden at recording time
        // are covered too.
        node.btns = ui.GetComponentsInChildren<UIButton>(true);

        UIEventListener[] listeners = ui.GetComponentsInChildren<UIEventListener>(true);
        node.cols = new Collider[listeners.Length];
        for (int i = 0; i < listeners.Length; i++)
        {
            node.cols[i] = listeners[i].collider;
        }
        dic.Add(ui.name, node);
    }

    /// <summary>
    /// UI焦点区域开关
    /// </summary>
    public void On(UIBase ui, bool value = true, bool forceReload = false)
    {
        if (forceReload)
        {
            // Dropping the cached node forces a fresh scan, which is needed after the UI's
            // controls change.
            dic.Remove(ui.name);
        }
        if (!dic.ContainsKey(ui.name))
        {
            Record(ui);
        }
        UIFocusNode node = dic[ui.name];
        node.On(value);
         // current is updated even when value is false, and Enable requires an earlier call to On.
         current = node;
    }

    public void Enable(string btnName, bool value)
    {
        current.EnableBtn(btnName, value);
    }
}
