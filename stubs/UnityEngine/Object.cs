// Stand-in for Unity's Object (UnityEngine), written for this game: names, destruction at the end of the frame, cloning, finding.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// The base of all engine objects: it counts as null once destroyed, and Destroy is queued
	/// until the end of the frame.
	/// </summary>
	public class Object
	{
		static int s_NextId;
		int m_InstanceID;
		string m_Name = "";
		internal bool m_Destroyed;

		public string name
		{
			get { return this is Component c && c.m_GameObject != null ? c.m_GameObject.name : m_Name; }
			set { if (this is Component c && c.m_GameObject != null) c.m_GameObject.name = value; else m_Name = value; }
		}
		public HideFlags hideFlags { get; set; }
		public int GetInstanceID() { if (m_InstanceID == 0) m_InstanceID = ++s_NextId; return m_InstanceID; }

		public static implicit operator bool(Object exists) { return !ReferenceEquals(exists, null) && !exists.m_Destroyed; }
		public static bool operator ==(Object x, Object y)
		{
			bool xNull = !x, yNull = !y;
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
		public override int GetHashCode() { return GetInstanceID(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal Object CloneShallow() { Object o = (Object)MemberwiseClone(); o.m_InstanceID = 0; return o; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!obj) return;
			if (obj is GameObject go && !go.m_InScene) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
			Engine.s_PendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
		/// <summary>
		/// allowDestroyingAssets is ignored here, while Unity refuses to destroy an asset unless it
		/// is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { Engine.DestroyNow(obj); }
		/// <summary>
		/// This does nothing here, unlike Unity, which keeps the object across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static Object Instantiate(Object original) { return Engine.Clone(original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.FindObjects(type)) return o;
			return null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return Engine.FindObjects(typeof(T)).Cast<T>().ToArray(); }
	}
}
