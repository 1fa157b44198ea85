// Stand-in for NGUI's UIGrid and UITable, written for this game: they lay their children out in cells or rows.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;
	public bool repositionNow = false;

	public static int SortByName(Transform a, Transform b) { return string.Compare(a.name, b.name); }
	public static int SortHorizontal(Transform a, Transform b) { return a.localPosition.x.CompareTo(b.localPosition.x); }
	public static int SortVertical(Transform a, Transform b) { return b.localPosition.y.CompareTo(a.localPosition.y); }

	protected virtual void Start() { Reposition(); }

	void Update()
	{
		if (repositionNow) Reposition();
	}

	// Child i goes to cell (i % maxPerLine, i / maxPerLine) along the arrangement, from the top left.
	public virtual void Reposition()
	{
		repositionNow = false;
		int x = 0, y = 0;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (hideInactive && !t.gameObject.activeSelf) continue;
			float depth = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, depth)
				: new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

public class UITable : MonoBehaviour
{
	public int columns = 0;
	public Vector2 padding = Vector2.zero;
	public bool hideInactive = true;
	public bool repositionNow = false;

	protected virtual void Start() { Reposition(); }

	void Update()
	{
		if (repositionNow) Reposition();
	}

	// Children in rows of `columns` (0: one row), each column as wide and each row as tall as its largest child.
	public virtual void Reposition()
	{
		repositionNow = false;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		int cols = columns > 0 ? columns : Mathf.Max(list.Count, 1);
		Bounds[] bounds = new Bounds[list.Count];
		float[] colW = new float[cols];
		float[] rowH = new float[list.Count / cols + 1];
		for (int i = 0; i < list.Count; ++i)
		{
			bounds[i] = NGUIMath.CalculateRelativeWidgetBounds(list[i], list[i]);
			colW[i % cols] = Mathf.Max(colW[i % cols], bounds[i].size.x);
			rowH[i / cols] = Mathf.Max(rowH[i / cols], bounds[i].size.y);
		}
		float x = 0f, y = 0f;
		for (int i = 0; i < list.Count; ++i)
		{
			int c = i % cols;
			if (c == 0 && i > 0) { x = 0f; y += rowH[i / cols - 1] + padding.y * 2f; }
			Vector3 pos = list[i].localPosition;
			pos.x = x + padding.x - bounds[i].min.x;
			pos.y = -y - padding.y - bounds[i].max.y;
			list[i].localPosition = pos;
			x += colW[c] + padding.x * 2f;
		}
	}
}
