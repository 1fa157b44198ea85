// Stand-in for Unity's Transform (UnityEngine), written for this game: local and world position, rotation, scale, and the hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		Vector3 m_LocalPosition = Vector3.zero;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 p = m_LocalRotation * Vector3.Scale(m_LocalScale, position) + m_LocalPosition;
			return m_Parent == null ? p : m_Parent.TransformPoint(p);
		}
		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = (m_Parent == null ? position : m_Parent.InverseTransformPoint(position)) - m_LocalPosition;
			return Vector3.Scale(Inv(m_LocalScale), Quaternion.Inverse(m_LocalRotation) * p);
		}
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		static Vector3 Inv(Vector3 s) { return new Vector3(s.x == 0f ? 0f : 1f / s.x, s.y == 0f ? 0f : 1f / s.y, s.z == 0f ? 0f : 1f / s.z); }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		}
		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self); }
		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self) m_LocalRotation = m_LocalRotation * q;
			else rotation = q * rotation;
		}
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(dir, Vector3.up);
		}

		public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int index)
		{
			// A placeholder has the children a real prefab would have.
			while (m_GameObject.m_Placeholder && index >= m_Children.Count) Engine.MakeChild(m_GameObject, "child" + m_Children.Count);
			// An index out of range throws ArgumentOutOfRangeException here; Unity throws a
			// UnityException instead.
			return m_Children[index];
		}
		public void SetParent(Transform parent) { SetParent(parent, true); }
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == m_Parent) return;
			for (Transform t = parent; t != null; t = t.m_Parent) if (t == this) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool wasLive = m_GameObject.IsLive;
			if (m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = parent;
			if (parent != null) parent.m_Children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				m_LocalScale = parent == null ? scale : Vector3.Scale(scale, Inv(parent.lossyScale));
			}
			if (wasLive != m_GameObject.IsLive) Engine.Refresh(m_GameObject);
		}

		public Transform FindChild(string name) { return Find(name); }
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = t.m_Children.Find(c => !c.m_Destroyed && c.name == part);
				if (next == null)
				{
					if (!m_GameObject.m_Placeholder) return null;
					next = Engine.MakeChild(t.m_GameObject, part);
				}
				t = next;
			}
			return t;
		}

		/// <summary>
		/// Enumerates a copy, so reparenting children inside the loop still visits each once;
		/// Unity's enumerator walks the live children by index and skips some.
		/// </summary>
		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }
	}
}
