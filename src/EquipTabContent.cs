/*
 * Abstract base for an equipment tab page that fills a UIGrid with pooled QuickGrid cells and
 * tracks the selected cell. The first OnEnable creates the pool and grid list, finds the parent
 * scroll view and calls Reload. Later enables reload only when isReLoad is set, and first
 * deactivate every pooled cell so subclasses can reuse them. OnSelect moves the highlight between
 * cells, stores the chosen id and raises changed. Enable dims the tab button and redirects its
 * clicks to a hint dialog.
 */
using System;
using UnityEngine;

public abstract class EquipTabContent<T> : MonoBehaviour where T:QuickGrid
{
    #region Member
    /// <summary>
    /// Start, Called by Children
    /// </summary>
    public Transform tab;

    public int id
    { get; protected set; }

    public bool isOnlyOwns;

    public UIGrid layout;
    public GameObject prefab;
    public GameObject group;
    
    // for equips or tab content
    public abstract bool isAnyContent
    { get; }   

    protected QuickGrid last;
    protected PersistPool<T> pool;
    protected BetterList<T> grids;

    bool isCached;
    UIScrollView scrollView;

    /// /eqId
    public Action<int> changed;

    public bool isReLoad = true;
    #endregion

    #region Call

    protected virtual void OnEnable()
    {
        if (!isCached)
        {
            isCached = true;
            pool = new PersistPool<T>(prefab, group);
            grids = new BetterList<T>();
            scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
            
            Reload();
            // The first load counts as the reload, so the flag is cleared to stop a second Reload
            // in this same call.
            isReLoad = false;
            layout.repositionNow = true;
        }
        if (isReLoad)
        {
            isReLoad = false;
            // Deactivates every pooled cell so Reload can hand them out again through Generate.
            pool.OnDisable();
            
            Reload();
            layout.repositionNow = true;
        }
        scrollView.ResetPosition();         
    }
    UnityEngine.Color srcColor;

    /// <summary>
    /// TabSwitcher/TabContent(s) - init
    /// </summary>
    /// <param name="value"></param>
    /// <param name="disableHint"></param>
    public void Enable(bool value, string disableHint)
    {
        // An enabled tab's highlight becomes fully transparent white, and a disabled tab's
        // highlight turns black.
        srcColor = new Color(1f, 1f, 1f, 0f);
        UIToggle ut = tab.GetComponent<UIToggle>();
        ut.isEnabled = value;
        Debug.Log("srcColor22 :" + srcColor);
        
        UIWidget imgLight = tab.FindChildWidget<UIWidget>("HightLight");
        imgLight.color = value ? srcColor : Color.black;

        UIEventListener listener = UIEventListener.Get(tab.gameObject);

        // On a disabled tab, a click opens a dialog that shows disableHint. Enabling the tab sets
        // onClick to null, which also removes any other handler assigned there.
        if (!value)
        {
            listener.onClick = delegate(GameObject obj)
            {
                UIManager.GetUI<UIDialog>(true).Show("确定", string.Empty, disableHint);
            };
        }
        else
        {
            listener.onClick = null;
        }
    }

    /// <summary>
    /// Called by Enable() or Start()
    /// Load Max?,
    /// Add Listener & tabs.list
    /// </summary>
    protected virtual void Reload()
    {
        grids.Clear();
    }

    // Called by Children or Start() 
    protected virtual void OnSelect(QuickGrid grid)
    {
        // Reselecting the current id returns early, so changed fires only when the id actually
        // changes.
        if (grid.id == id)
        {
            return;
        }

        grid.Selected(true);
        if (last != null)
        {
            last.Selected(false);
        }

        last = grid;
        id = grid.id;

        if (changed != null)
        {
            changed(id);
        }
    }

    protected virtual void OnDisable()
    {   
    }

    #endregion
}
