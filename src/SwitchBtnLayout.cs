/*
 * Places the left and right switch buttons just inside two anchor widgets, or at the screen edges
 * when an anchor is missing.
 */
using UnityEngine;

/// <summary>
/// 滑动切换布局，默认摆放在屏幕左右边缘
/// </summary>
public class SwitchBtnLayout : MonoBehaviour
{
	public UIWidget left;
	public UIWidget right;
	[HideInInspector]
	public Transform leftTrans;
	[HideInInspector]
	public Transform rightTrans;
	public GameObject group;

  
	/// <summary>
	/// 切换按钮是否可见
	/// </summary>
	public bool isVisible
	{
		get { return group.activeSelf; }
		set { group.SetActive(value); }
	}

	public void Load()
	{
		// Must run before SetRelative, which moves these cached transforms.
		leftTrans = left.transform;
        rightTrans = right.transform;
	}

	private void SetPos(Vector3 l, Vector3 r)
	{
		leftTrans.localPosition = l;
		rightTrans.localPosition = r;
	}

	public void SetRelative(UIWidget leftAnchor, UIWidget rightAnchor)
	{
        Vector3 vl = Vector3.zero;
        Vector3 vr = Vector3.zero;
		if (leftAnchor != null)
		{
			vl = leftAnchor.transform.localPosition;
		}
		if (rightAnchor != null)
		{
			vr = rightAnchor.transform.localPosition;
		}
		int hor = UIManager.activeWidth;

		if (leftAnchor == null)
		{
			// With no anchor, the left button sits at the screen edge; for example, activeWidth
			// 1280 gives x -640, and integer division drops the half pixel on odd widths.
			vl.x = -hor / 2;
		}
		else
			if (leftAnchor.pivot == UIWidget.Pivot.Left || leftAnchor.pivot == UIWidget.Pivot.BottomLeft || leftAnchor.pivot == UIWidget.Pivot.TopLeft)
			{
                // A left-pivoted anchor's position is its left edge, so adding its width gives its
                // inner right edge; anchors with other pivots keep their own x.
                vl.x = vl.x + leftAnchor.width;
			}

		if (rightAnchor == null)
		{
            vr.x = hor / 2;
		}
		else
            if (rightAnchor.pivot == UIWidget.Pivot.Right || rightAnchor.pivot == UIWidget.Pivot.TopRight || rightAnchor.pivot == UIWidget.Pivot.BottomRight)
			{
                vr.x = vr.x - rightAnchor.width;
			}

        vl.z = vr.z = 0;
        
		SetPos(vl, vr);
	}
}
