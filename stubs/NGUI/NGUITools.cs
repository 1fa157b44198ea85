// Stand-in for NGUI's helpers (NGUITools, NGUIMath, NGUIDebug, RealTime), written for this game.
using UnityEngine;

public static class NGUITools
{
	// A copy of prefab under parent, placed at its origin, on the parent's layer.
	public static GameObject AddChild(this GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static T FindInParents<T>(this GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	// A box collider the size of the object's widget.
	public static void AddWidgetCollider(GameObject go)
	{
		if (go == null) return;
		if (go.GetComponent<BoxCollider>() == null) go.AddComponent<BoxCollider>();
		UIWidget w = go.GetComponent<UIWidget>();
		if (w != null) w.ResizeCollider();
	}

	public static void SetActive(GameObject go, bool state, bool compatibilityMode)
	{
		if (go != null) go.SetActive(state);
	}

	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }
}

public static class NGUIMath
{
	// The bounds, in relativeTo's space, of the widgets under content.
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
	{
		UIWidget[] widgets = content.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
		Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
		foreach (UIWidget w in widgets)
		{
			Vector2 po = w.pivotOffset;
			float x0 = -po.x * w.width, y0 = -po.y * w.height;
			Vector3[] corners = { new Vector3(x0, y0), new Vector3(x0 + w.width, y0 + w.height) };
			foreach (Vector3 c in corners)
			{
				Vector3 p = relativeTo.InverseTransformPoint(w.cachedTransform.TransformPoint(c));
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
		}
		return new Bounds((min + max) * 0.5f, max - min);
	}
}

public static class NGUIDebug
{
	// Nothing is drawn here.
	public static void DrawBounds(Bounds b) { }
}

public class RealTime : MonoBehaviour
{
	// The frame's time without the time scale.
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
