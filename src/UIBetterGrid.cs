/*
 * NGUI component that lays its children out in one row or column with itemSize spacing. When
 * cullContent is on, it switches off children outside the clipped panel area plus a one-item
 * margin. Start sorts and places the children, culls once, then hooks the scroll panel's clip-move
 * callback so culling reruns while scrolling. CacheScrollView must succeed first: it fills the
 * transform, panel and scroll fields and picks the axis from the scroll view's movement.
 */
using System;
using UnityEngine;

/// <summary>
/// Alternative to UIGrid, UITable, and UIWrapContent -- automatically sorts children and
/// hides those that lie outside the panel's visible area.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Better Grid")]
public class UIBetterGrid : MonoBehaviour
{
    Transform mTrans;
    UIPanel mPanel;
    UIScrollView mScroll;
    bool mHorizontal = false;
    public int itemSize = 100;
    public bool cullContent = true;

    BetterList<Transform> mChildren = new BetterList<Transform>();
    /// <summary>
    /// The spring drag effect is swapped for plain momentum, and content is restricted to the
    /// panel.
    /// </summary>
    protected virtual void Start() { SortBasedOnScrollMovement(); WrapContent(); if (mScroll != null) { mScroll.GetComponent<UIPanel>().onClipMove = OnMove; mScroll.restrictWithinPanel = true; if (mScroll.dragEffect == UIScrollView.DragEffect.MomentumAndSpring) mScroll.dragEffect = UIScrollView.DragEffect.Momentum; } }
    protected virtual void OnMove(UIPanel panel) { WrapContent(); }

    [ContextMenu("Sort Based on Scroll Movement")]
    public void SortBasedOnScrollMovement() { if (!CacheScrollView()) return; mChildren.Clear(); for (int i = 0; i < mTrans.childCount; ++i) mChildren.Add(mTrans.GetChild(i)); if (mHorizontal) mChildren.Sort(UIGrid.SortHorizontal); else mChildren.Sort(UIGrid.SortVertical); ResetChildPositions(); }

    [ContextMenu("Sort Alphabetically")]
    public void SortAlphabetically() { if (!CacheScrollView()) return; mChildren.Clear(); for (int i = 0; i < mTrans.childCount; ++i) mChildren.Add(mTrans.GetChild(i)); mChildren.Sort(UIGrid.SortByName); ResetChildPositions(); }

    /// <summary>
    /// Fails when the panel has no UIScrollView or its movement is neither horizontal nor vertical;
    /// the sort methods then do nothing.
    /// </summary>
    protected bool CacheScrollView() { mTrans = transform; mPanel = NGUITools.FindInParents<UIPanel>(gameObject); mScroll = mPanel.GetComponent<UIScrollView>(); if (mScroll == null) return false; if (mScroll.movement == UIScrollView.Movement.Horizontal) mHorizontal = true; else if (mScroll.movement == UIScrollView.Movement.Vertical) mHorizontal = false; else return false; return true; }

    /// <summary>
    /// Item i sits i*itemSize to the right or downward; for example, itemSize 100 puts the third
    /// child at x 200 or y -200.
    /// </summary>
    void ResetChildPositions() { for (int i = 0, imax = mChildren.size; i < imax; ++i) { Transform t = mChildren[i]; t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f); } }

    /// <summary>
    /// Panel corners are converted into this grid's local space first. Tracing the vertical case
    /// with corners at y -150 and 150, itemSize 100, no clip offset and the grid at the origin
    /// gives min -250, max 250 and centre 0. A child at y -200 then stays active and one at -300 is
    /// hidden. Children that are being pressed keep their current state.
    /// </summary>
    public void WrapContent() { float extents = itemSize * mChildren.size * 0.5f; Vector3[] corners = mPanel.worldCorners; for (int i = 0; i < 4; ++i) { Vector3 v = corners[i]; v = mTrans.InverseTransformPoint(v); corners[i] = v; } Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f); if (mHorizontal) { float min = corners[0].x - itemSize; float max = corners[2].x + itemSize; for (int i = 0, imax = mChildren.size; i < imax; ++i) { Transform t = mChildren[i]; Vector3 pos = t.localPosition; float distance = pos.x - center.x; if (cullContent) { distance += mPanel.clipOffset.x - mTrans.localPosition.x; if (!UICamera.IsPressed(t.gameObject)) NGUITools.SetActive(t.gameObject, (distance > min && distance < max), false); } } } else { float min = corners[0].y - itemSize; float max = corners[2].y + itemSize; for (int i = 0, imax = mChildren.size; i < imax; ++i) { Transform t = mChildren[i]; Vector3 pos = t.localPosition; float distance = pos.y - center.y; if (cullContent) { distance += mPanel.clipOffset.y - mTrans.localPosition.y; if (!UICamera.IsPressed(t.gameObject)) NGUITools.SetActive(t.gameObject, (distance > min && distance < max), false); } } } }

    protected virtual void UpdateItem(Transform item, int index) { }
}
