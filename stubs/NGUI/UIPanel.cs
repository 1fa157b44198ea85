// Stand-in for NGUI's UIPanel, UIRoot, UIScrollView, SpringPanel, UIWrapContent, UIAnchor and UIFollowTarget (HUD Text), written for this game: panel and scroll state, positions moved in the frame loop.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
	public delegate void OnClippingMoved(UIPanel panel);

	public OnClippingMoved onClipMove;
	// Clip centre (x, y) and size (z, w) in the panel's space; a zero size means the whole screen.
	public Vector4 baseClipRegion;
	int mDepth = 0;
	Vector2 mClipOffset = Vector2.zero;

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (mClipOffset.x == value.x && mClipOffset.y == value.y) return;
			mClipOffset = value;
			if (onClipMove != null) onClipMove(this);
		}
	}

	public Vector2 GetViewSize()
	{
		if (baseClipRegion.z > 0f && baseClipRegion.w > 0f) return new Vector2(baseClipRegion.z, baseClipRegion.w);
		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
		if (root != null) return new Vector2(Mathf.CeilToInt((float)root.activeHeight * Screen.width / Screen.height), root.activeHeight);
		return new Vector2(Screen.width, Screen.height);
	}

	public float width { get { return GetViewSize().x; } }
	public float height { get { return GetViewSize().y; } }

	public void SetRect(float x, float y, float width, float height)
	{
		baseClipRegion = new Vector4(x, y, width, height);
	}

	// Bottom-left, top-left, top-right, bottom-right of the clipped view.
	public Vector3[] localCorners
	{
		get
		{
			Vector2 size = GetViewSize();
			float x0 = mClipOffset.x + baseClipRegion.x - size.x * 0.5f;
			float y0 = mClipOffset.y + baseClipRegion.y - size.y * 0.5f;
			float x1 = x0 + size.x, y1 = y0 + size.y;
			return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
		}
	}

	public Vector3[] worldCorners
	{
		get
		{
			Vector3[] c = localCorners;
			for (int i = 0; i < 4; ++i) c[i] = transform.TransformPoint(c[i]);
			return c;
		}
	}
}

public class UIRoot : MonoBehaviour
{
	static List<UIRoot> list = new List<UIRoot>();

	public int manualHeight = 640;

	public int activeHeight { get { return manualHeight; } }

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	// One unit of the UI is one pixel of a screen activeHeight pixels high, as for the UI camera.
	void Update()
	{
		float s = 2f / activeHeight;
		if (transform.localScale.x != s) transform.localScale = new Vector3(s, s, s);
	}

	public static void Broadcast(string funcName)
	{
		for (int i = 0; i < list.Count; ++i)
		{
			UIRoot root = list[i];
			if (root != null) root.BroadcastMessage(funcName, null, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
	public enum DragEffect { None, Momentum, MomentumAndSpring }
	public delegate void OnDragFinished();

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool restrictWithinPanel = true;
	public UIProgressBar horizontalScrollBar;
	public OnDragFinished onDragFinished;

	UIPanel mPanel;
	bool mStarted;
	Vector3 mStartPos;
	Vector2 mStartOffset;

	public UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }

	void Awake() { Remember(); }

	void Remember()
	{
		if (mStarted || panel == null) return;
		mStarted = true;
		mStartPos = transform.localPosition;
		mStartOffset = panel.clipOffset;
	}

	// Moves the content by moving the panel and its clip the other way, so the view stays in place.
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		Vector2 co = panel.clipOffset;
		co.x -= relative.x;
		co.y -= relative.y;
		panel.clipOffset = co;
	}

	// Back to the position the view had when it was made.
	public void ResetPosition()
	{
		Remember();
		if (panel == null) return;
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
		MoveRelative(mStartPos - transform.localPosition);
		panel.clipOffset = mStartOffset;
	}

	// Pulls the content back inside the clipped view; false when it was already inside.
	public bool RestrictWithinBounds(bool instant)
	{
		if (panel == null) return false;
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, transform);
		if (b.size.sqrMagnitude == 0f) return false;
		Vector3[] c = panel.localCorners;
		Vector3 offset = new Vector3(Fit(b.min.x, b.max.x, c[0].x, c[2].x), Fit(b.min.y, b.max.y, c[0].y, c[2].y), 0f);
		if (movement == Movement.Horizontal) offset.y = 0f;
		else if (movement == Movement.Vertical) offset.x = 0f;
		if (offset.sqrMagnitude < 0.01f) return false;
		if (instant || dragEffect != DragEffect.MomentumAndSpring) MoveRelative(offset);
		else SpringPanel.Begin(gameObject, transform.localPosition + offset, 13f);
		return true;
	}

	// How far the content [min, max] must move to lie in the view [vMin, vMax] (its start edge first when larger).
	static float Fit(float min, float max, float vMin, float vMax)
	{
		if (max - min > vMax - vMin) return min > vMin ? vMin - min : (max < vMax ? vMax - max : 0f);
		if (min < vMin) return vMin - min;
		if (max > vMax) return vMax - max;
		return 0f;
	}
}

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	UIPanel mPanel;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		if (mPanel == null) mPanel = GetComponent<UIPanel>();
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - (float)System.Math.Exp(-strength * RealTime.deltaTime));
		bool done = (after - target).sqrMagnitude < 0.01f;
		if (done) after = target;
		transform.localPosition = after;
		if (mPanel != null)
		{
			Vector2 co = mPanel.clipOffset;
			co.x -= after.x - before.x;
			co.y -= after.y - before.y;
			mPanel.clipOffset = co;
		}
		if (done)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}
}

public class UIWrapContent : MonoBehaviour
{
	public int itemSize = 100;
	public BetterList<Transform> mChildren = new BetterList<Transform>();

	void Start() { SortBasedOnScrollMovement(); }

	bool horizontal
	{
		get
		{
			UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
			return sv == null || sv.movement != UIScrollView.Movement.Vertical;
		}
	}

	// Children in the order of their place along the scroll direction, then laid out one item apart.
	public virtual void SortBasedOnScrollMovement()
	{
		mChildren.Clear();
		for (int i = 0; i < transform.childCount; ++i) mChildren.Add(transform.GetChild(i));
		if (horizontal) mChildren.Sort(UIGrid.SortHorizontal);
		else mChildren.Sort(UIGrid.SortVertical);
		ResetChildPositions();
	}

	public void Remove(GameObject go)
	{
		if (go != null && mChildren.Remove(go.transform)) ResetChildPositions();
	}

	void ResetChildPositions()
	{
		bool h = horizontal;
		for (int i = 0; i < mChildren.size; ++i)
			mChildren[i].localPosition = h ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
	}
}

public class UIAnchor : MonoBehaviour
{
	public bool runOnlyOnce = true;

	// The anchor's place comes from its prefab, which is not here: it keeps its position.
	public void Awake() { }

	public void Start() { Update(); }

	void Update()
	{
		if (runOnlyOnce) enabled = false;
	}
}

public class UIFollowTarget : MonoBehaviour
{
	public Transform target;

	// Puts the object on the UI where the target is seen by the game camera.
	void LateUpdate()
	{
		Camera game = Camera.main, ui = UICamera.mainCamera;
		if (target == null || game == null || ui == null) return;
		Vector3 pos = ui.ScreenToWorldPoint(game.WorldToScreenPoint(target.position));
		pos.z = transform.position.z;
		transform.position = pos;
	}
}
