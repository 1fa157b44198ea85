using UnityEngine;

/// <summary>
/// Scrolling of the chapter map: back to the start when a chapter is drawn, and onto a level node.
/// </summary>
public class MapScroll : MonoBehaviour
{
    public UIScrollView view;

    public void OnChangeChapter()
    {
        view.ResetPosition();
    }

    /// <summary>
    /// Moves the view so that pLevel sits in its middle, kept inside the map's bounds.
    /// </summary>
    public void JumpToLv(Transform pLevel)
    {
        UIPanel panel = view.panel;
        Transform panelTrans = panel.transform;
        Vector3 target = panelTrans.InverseTransformPoint(pLevel.position);
        Vector2 clip = panel.clipOffset;
        Vector3 move = new Vector3(target.x - clip.x, target.y - clip.y, 0);
        panelTrans.localPosition -= move;
        panel.clipOffset = clip + new Vector2(move.x, move.y);
        view.RestrictWithinBounds(true);
    }
}
