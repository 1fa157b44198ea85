/*
 * Slides a transform right of its starting local position by an amount interpolated between
 * range.x, which stays zero, and offset.
 */
using UnityEngine;

public class HScroll {

	private Transform trans;
	
	private Vector3 srcPos;
	
	/// <summary>
	/// 地图滑动范围
	/// </summary>
	private Vector2 range;
	
	public HScroll(Transform widget) {
		trans = widget;
		srcPos = widget.localPosition;
		range = Vector2.zero;
	}
	
	public int offset {
		get {
			return (int)range.y;
		}
		set {
			range.y = value;
		}
	}
	
	public void Update(float factor) {
		// A factor of 0.5 with offset 200 gives 100 units.
		float dt = Mathf.Lerp(range.x, range.y, factor);
		trans.localPosition = srcPos + dt * Vector3.right;
	}
	
	public void Reset() {
		trans.localPosition = srcPos;
	}
}
