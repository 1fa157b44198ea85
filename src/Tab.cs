/*
 * Tab binds a button widget to a content object. Load stores the data id, relabels the child
 * "Label" when a name is given, ensures the widget has a collider and adds a click handler that
 * passes this tab to the callback. Show toggles the content. TabState groups an icon name, a
 * background name and a text colour.
 */
using UnityEngine;
using System;

[Serializable]
public class Tab
{
    #region Member
    public UIWidget group;

    #region content
    public GameObject content;
    #endregion

    // 改名
    public int id
    { get; private set; }

    #endregion

    #region Call
    public virtual void Load(Action<Tab> clicked, TabData data)
    {
        id = data.id;
        // 改名
        if (!string.IsNullOrEmpty(data.name))
        {
            Transform tr = group.cachedTransform.FindChild("Label");
            if (tr != null)
            {
                tr.GetComponent<UILabel>().text = data.name;
            }
        }
         
        // +Listener
        if (group.collider == null)
        {
            // NGUI delivers clicks only to objects with a collider, so one sized to the widget is
            // added when missing.
            NGUITools.AddWidgetCollider(group.cachedGameObject);
        }
        // The handler is appended with +=, so each Load call on the same tab adds another handler,
        // and clicked then fires once per Load.
        UIEventListener.Get(group.cachedGameObject).onClick += (GameObject obj) =>
        {
            clicked(this);
        };
    } 

    public void Show(bool value)
    {
        content.SetActive(value);
    }

    public virtual void OnHighlight(bool value)
    { 
    }
    #endregion
}
[Serializable]
public class TabState
{
    public string iconName;
    public string backName;

    public Color txtColor = Color.white;
}
