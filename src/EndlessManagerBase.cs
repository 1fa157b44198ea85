/*
 * Fills a vertical table with pooled rows for a list of EndlessData, spawning only the rows near
 * the current scroll position. Add stores the records and sizes the table's collider. UpdateTable
 * then spawns rows for the indices around the scroll offset, skipping rows that already exist
 * unless forced. EndlessItem hands rows back through Recycle when they leave view. Update repeats
 * the row check each frame while the bars are shown, and eases the table toward a ScrollTo target.
 * Cached must succeed before any spawn, because pool and prefab come from a named PoolManager
 * pool.
 */
using System;
using System.Collections.Generic;
using System.Net;
using UnityEngine;

public class EndlessManagerBase : MonoBehaviour
{
    /// <summary>
    /// Every row object spawned; each is added only once and this class never removes entries.
    /// </summary>
    public List<GameObject> itemList = new List<GameObject>();

    public EndlessScroller table;

    public int total = 100;

    public int preShowCount = 10;

    public float cellWidth = 602f;

    public float cellHeight = 100f;

    public float cellPadding = 8f;

    public List<EndlessData> datas;

    /// <summary>
    /// Key into PoolManager.Pools, read on the first Cached call; prefabName selects the prefab
    /// inside that pool.
    /// </summary>
    public string poolName = string.Empty;

    public string prefabName = "prefab";
    
    private float posScrollY;

    private float totalHeight;

    protected float scrollSpeed = 10000f;

    private PathologicalGames.SpawnPool pool;

    private Transform prefab;

    private bool isHideBars;

    protected bool isAutoScrolling;

    private Vector3 target;

    /// <summary>
    /// Raised for each newly spawned row so listeners can fill in its visuals.
    /// </summary>
    public event Action<GameObject, EndlessData> setContent;

    /// <summary>
    /// Raised by UpdateTable for every checked index past the last record, so it can fire several
    /// times per frame near the bottom.
    /// </summary>
    public event Action end;

    private void Awake()
    {
        Cached();
    }

    private void Cached()
    {
        // The null check on pool makes this body run once; it also creates datas, so datas stays
        // null until then.
        if (pool == null)
        {
            datas = new List<EndlessData>(total);
            pool = PathologicalGames.PoolManager.Pools[poolName];
            prefab = pool.prefabs[prefabName];

            UIWidget widget = prefab.GetComponent<UIWidget>();
            // When the prefab has a UIWidget, its size overrides the inspector cell size.
            if (widget != null)
            {
                cellWidth = widget.width;
                cellHeight = widget.height;
            }
        }
    }

    public void Add(EndlessData[] data, bool replace = true)
    {
        Cached();

        // Replacing clears the records and despawns every row currently under the table.
        if (replace)
        {
            datas.Clear();

            var checks = table.GetComponentsInChildren<EndlessItem>();
            foreach (var item in checks)
            {
                pool.Despawn(item.transform);
            }
        }

        datas.AddRange(data);

        SetTableLayout();

        UpdateTable(replace);
    }

    public void Clean_data()
    {
        if (datas != null)
        {
            datas.Clear();
        }
        var checks = table.GetComponentsInChildren<EndlessItem>();
        foreach (var item in checks)
        {
            pool.Despawn(item.transform);
        }
    }

    private void SetTableLayout()
    {
        // Counts padding above, between and below the rows: 10 records of height 100 with padding
        // 8 give 1000 + 88 = 1088.
        totalHeight = cellHeight * datas.Count + cellPadding * (datas.Count + 1);

        BoxCollider box = table.collider as BoxCollider;
        box.size = new Vector3(cellWidth, totalHeight, 1f);

        // Puts the collider's top edge half a cell above the first row's origin: with 1088 total
        // and cell 100, the centre y is -544 + 50 = -494.
        box.center = new Vector3(0f, totalHeight * -0.5f + cellHeight * 0.5f, 0f);

        table.totalHeight = this.totalHeight;
        table.cellHeight = cellHeight;
    }

    private void Update()
    {
        if (!isHideBars)
        {
            UpdateTable(false);
        }

        if (isAutoScrolling)
        {
            table.transform.localPosition = Vector3.MoveTowards(
                table.transform.localPosition, target, Time.deltaTime * scrollSpeed);

            if (Vector3.Distance(table.transform.localPosition, target) <= 1)
            {
                isAutoScrolling = false;
            }
        }
    }

    private void UpdateTable(bool forceUpdate)
    {
        // The first visible index is the scroll offset divided by the row pitch; y 540 with pitch
        // 108 gives 5, so indices 4 through 10 are checked.
        int begin = Mathf.FloorToInt(this.table.transform.localPosition.y / (this.cellHeight + this.cellPadding));

        EndlessItem[] currents = this.table.GetComponentsInChildren<EndlessItem>();

        for (int i = begin - 1, max = begin + 6; i < max; i++)
        {
            if (i < 0)
            {
                continue;
            }
            if (i > datas.Count - 1)
            {
                if (end != null)
                {
                    end();
                }
                continue;
            }

            var data = datas[i];

            // Unless forced, a record whose no matches an existing row is skipped; because
            // matching uses no, records with the same no share one row.
            if (!forceUpdate)
            {
                var have = false;
                foreach (var item in currents)
                {
                    if (item.data.no == data.no)
                    {
                        have = true;
                    }
                }
                if (have)
                {
                    continue;
                }
            }

            SetItem(data, i);
        }
    }

    private void SetItem(EndlessData data, int i)
    {
        Transform tran = pool.Spawn(prefab);
        
        GameObject obj = tran.gameObject;

        UIGlobal.AddChild(table.gameObject, obj);

        // Stacks rows downward by the row pitch, so index 3 sits at y -324.
        Vector3 pos = new Vector3(0f, i * -(cellHeight + cellPadding), 0f);
        tran.localPosition = pos;
        tran.name = "Data " + i;

        EndlessItem item = obj.GetComponent<EndlessItem>();
        item.data = data;
        item.mParentTrans = table.transform;
        item.manager = this;

        if (this.setContent != null)
        {
            this.setContent(obj, data);
        }
        // Pooled objects are spawned again after despawning, so this check keeps each one listed
        // once.
        if (!itemList.Contains(obj))
        {
            itemList.Add(obj);
        }
    }

    protected virtual void SetContent(EndlessItem item, EndlessData data)
    {

    }

    public void ScrollTo(int no)
    {
        // Starting from the current position keeps x and z unchanged.
        target = table.transform.localPosition;

        //位置偏移
        int offset = no - 3;
        // Puts the requested index about three rows below the top; no 10 with pitch 108 gives y
        // 756, and values below 3 clamp to 0.
        offset = Mathf.Clamp(offset, 0, datas.Count);

        target.y = offset * (cellHeight + cellPadding);

        isAutoScrolling = true;
    }

    public void Recycle(EndlessItem item)
    {
        pool.Despawn(item.transform);
    }

    void Call(object sender, UploadStringCompletedEventArgs e)
    {
        Debug.Log("fuccccccccccccccccccc" + e.Result + "");
    }

    public void ShowBars(bool value)
    {
        // Hiding stops the per-frame row check in Update and deactivates the table.
        isHideBars = !value;
        table.gameObject.SetActive(value);
    }
}
