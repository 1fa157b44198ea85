/*
 * On the first OnLoad, caches the panel's scroll view, a start position with x fixed at -412, the
 * grid cell width as the flip step, a flag raised on the first clip move, and a drag-finished
 * handler that keeps the scroll within bounds.
 */
using UnityEngine;

public class StoreFlip : MonoBehaviour
{
	private UIScrollView scroll;
	public UIPanel panel;
	private SpringPanel sp;
	public UIGrid grid;
	
	public bool isFit { get; private set; }
	private bool isScroll;
	private bool isCached;
	private int itemSize;
	
	private Vector3 panelStart;
	
	void Flip(int dir)
	{
		// Moves the spring target by dir whole cells along x.
		Vector3 target = panel.transform.localPosition + dir * Vector3.right * itemSize;
		sp.target = target;
		sp.enabled = true;
	}
	
	public void OnLoad()
	{
		if (!isCached)
		{
			isCached = true;
			
			scroll = panel.GetComponent<UIScrollView>();
			
			panelStart = panel.transform.position;
			panelStart.x = -412f;
			
			itemSize = (int)grid.cellWidth;
			panel.onClipMove += p =>
			{
				if (!isScroll)
				{
					isScroll = true;
				}
			};
			
			scroll.onDragFinished = () => scroll.RestrictWithinBounds(false);
		}
	}
}
