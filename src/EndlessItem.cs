/*
 * Defines the records shown in an endless list, and the pooled row component that gives itself
 * back once it scrolls out of view. EndlessManagerBase assigns each EndlessItem a parent table and
 * a manager. The item then checks its position every frame and calls Recycle when it leaves the
 * visible band. A click runs the optional select callback.
 */
using UnityEngine;
using System;

/// <summary>
/// The no field is the key EndlessManagerBase compares to decide whether a row for a record already
/// exists.
/// </summary>
[Serializable]
public class EndlessData
{
    public string no;

    public EndlessData() { }

    public EndlessData(string no)
    {
        this.no = no;
    }
}

public class Word : EndlessData
{
    public string skill;
    public string champion;

    public Word(string n, string s, string c) : base(n)
    {
        skill = s;
        champion = c;
    }
}

/// <summary>
/// end list
/// </summary>
public class EndlessItem : MonoBehaviour
{
    /// <summary>
    /// item data
    /// </summary>
    public EndlessData data;
    /// <summary>
    /// tabel
    /// </summary>
    [HideInInspector]
    public Transform mParentTrans;
    /// <summary>
    /// manager
    /// </summary>
    public EndlessManagerBase manager;

    private Transform mTrans;
    private Vector3 mPosition;
    private Vector3 mLocalPosition;
    private float cellHeight;

    private void Awake()
    {
        mTrans = transform;
        mPosition = mTrans.position;
        mLocalPosition = mTrans.localPosition;
    }

    /// <summary>
    /// update this item
    /// </summary>
    private void UpdateTableItem()
    {
        if (mParentTrans == null)
        {
            return;
        }

        // Reads the cell height lazily from the parent's EndlessScroller on first use, because the
        // manager sets mParentTrans only after spawning.
        if (cellHeight <= 0)
        {
            EndlessScroller scroller = mParentTrans.GetComponent<EndlessScroller>();
            cellHeight = scroller.cellHeight;
        }

        Vector3 pos = this.mParentTrans.localPosition + this.mTrans.localPosition;

        // Rows more than two cells above or six cells below the table origin are recycled; with
        // cellHeight 100 the kept band is y from -600 to 200.
        if (pos.y > cellHeight * 2 || pos.y < cellHeight * -6)
        {
            manager.Recycle(this);
        }
    }

    protected virtual void Update()
    {
        UpdateTableItem();
    }

    /// <summary>
    /// Optional callback run by OnClick, after the log line.
    /// </summary>
    public InviteBarSelected select;
    /// <summary>
    /// 选中他
    /// </summary>
    public virtual void OnClick()
    {
        print("begin click: " + gameObject.name);

        if (select != null)
        {
            select();
        }
    }
}
