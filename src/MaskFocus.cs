/*
 * Darkens the screen around a rectangular hole made of a centre mask sprite and four edge slices.
 * Cached runs once, from Awake or the first Show. It collects the slices, fixes their pivots,
 * records the hole size and applies the shared alpha. Show moves the hole to a position and can
 * resize it. It then puts each slice on one edge of the hole and stretches it out to the edge of
 * the screen.
 */
using UnityEngine;

public class MaskFocus : MonoBehaviour
{
    public float alpha = 0.5f;

    public UIBasicSprite mask;
    public GameObject slicesGroup;

    int width;
    int height;

    UIBasicSprite left { get { return corners[1]; } }
    UIBasicSprite right { get { return corners[0]; } }
    UIBasicSprite top { get { return corners[3]; } }
    UIBasicSprite bottom { get { return corners[2]; } }

    void Awake()
    {
        Cached();
    }

    UIBasicSprite[] corners;
    bool isCached = false;
    void Cached()
    {
        if (isCached == false)
        {
            isCached = true;

            if (slicesGroup == null)
            {
                slicesGroup = mask.gameObject;
            }

            // Every UIBasicSprite under slicesGroup except the mask itself, inactive ones
            // included, counts as a slice. Slice roles follow the order in which
            // GetComponentsInChildren returns them.
            corners = System.Array.FindAll(slicesGroup.GetComponentsInChildren<UIBasicSprite>(true), c => c != mask);

            if (corners.Length != 4)
            {
                Debug.LogError("缺少必须的拉伸部分");
            }

            // 中间部分的锚点在中间
            mask.pivot = UIWidget.Pivot.Center;

            // Each slice's pivot is on the side that touches the hole, so a slice grows away from
            // it. corners[0] (right) is pinned on its left and corners[1] (left) on its right.
            // corners[2] (bottom) is pinned on its top and corners[3] (top) on its bottom.
            corners[0].pivot = UIWidget.Pivot.Left;
            corners[1].pivot = UIWidget.Pivot.Right;
            corners[2].pivot = UIWidget.Pivot.Top;
            corners[3].pivot = UIWidget.Pivot.Bottom;

            width = mask.width;
            height = mask.height;

            // 并且它的alpha保持一致
            SetAlpha(alpha);
        }
    }

    public void Show(Vector2 pos, int size = -1)
    {
        Cached();

        if (size > 0)
        {
            mask.width = size;
            mask.height = size;

            width = mask.width;
            height =    mask.height;
        }

        mask.cachedTransform.localPosition = pos;

        left.cachedTransform.localPosition = pos - new Vector2(width / 2, 0);
        right.cachedTransform.localPosition = pos + new Vector2(width / 2, 0);
        top.cachedTransform.localPosition = pos + new Vector2(0, height / 2);
        bottom.cachedTransform.localPosition = pos - new Vector2(0, height / 2);

        Vector2 screenVec = new Vector2(UIGlobal.Width, UIGlobal.manualHeight) * 0.5f;
        // Slice sizes run from the hole's edge to half the screen size. With UIGlobal.Width 1280
        // and manualHeight 720, screenVec is (640, 360). A 200-wide hole at (0,0) puts left at x
        // -100, which gives it a width of -100 + 640 = 540.
        left.width = Mathf.FloorToInt(left.cachedTransform.localPosition.x + screenVec.x);
        left.height = mask.height;

        right.width = Mathf.FloorToInt(screenVec.x - right.cachedTransform.localPosition.x);
        right.height = mask.height;

        bottom.height = Mathf.FloorToInt(bottom.cachedTransform.localPosition.y + screenVec.y);
        // Top and bottom slices are four half-widths, twice the screen width, wide, so they span
        // the screen wherever the hole sits.
        bottom.width = Mathf.FloorToInt(screenVec.x * 4);

        top.height = Mathf.FloorToInt(screenVec.y - top.cachedTransform.localPosition.y);
        top.width = Mathf.FloorToInt(screenVec.x * 4);
    }

    public void SetAlpha(float value)
    {
        alpha = value;
        mask.alpha = value;
        for (int i = 0; i < corners.Length; i++)
        {
            corners[i].alpha = value;
        }
    }
}
