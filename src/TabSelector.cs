/*
 * Pairs TabData entries with StoreTab components by position and tracks one selected tab. Load
 * focuses the tab whose id matches startID, or else shows the first. OnSelect moves focus and
 * raises selected with the new id, and DirectSelect goes through the same path.
 */
using System;
using UnityEngine;
public class TabData
{
    public string name;
    public int id;
}
[Serializable]
public class TabSelector
{
    public event Action<int> selected;
    Tab selectTab;
    public StoreTab[] tabs;
    public void Load(TabData[] datas, int startID)
    {
        int i = 0;
        foreach (var t in tabs)
        {
            // Tabs beyond the data count are not loaded, and extra data entries are ignored.
            if (i < datas.Length)
            {
                var data = datas[i];
                t.Load(OnSelect, data);
                bool focus = data.id == startID;
                if (focus)
                {
                    selectTab = t;
                }
                OnFocus(focus, t);
                ++i;
            }
            else
            {
                break;
            }
        }
        if (selectTab == null)
        {
            // The fallback only calls Show, not OnHighlight, so the first tab appears without its
            // highlighted look.
            selectTab = tabs[0];
            selectTab.Show(true);
        }
    }
    void OnSelect(Tab t)
    {
        // Selecting the current tab again does nothing and raises no event.
        if (t.id == selectTab.id)
        {
            return;
        }
        OnFocus(false, selectTab);
        OnFocus(true, t);
        if (selected != null)
        {
            selected(t.id);
        }
        selectTab = t;
    }
    void OnFocus(bool value, Tab tab)
    {
        tab.Show(value);
        tab.OnHighlight(value);
    }
    public void DirectSelect(int id)
    {
        foreach(var t in tabs)
        {
            if (t.id == id)
            {
                OnSelect(t);
            }
        }
    }
}
