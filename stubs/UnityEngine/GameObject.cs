// Stand-in for Unity's GameObject (UnityEngine), written for this game: an object of the scene holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// An object of the scene that holds its Transform first and its other components after it; a
	/// placeholder object adds a component it is asked for instead of giving null, unlike Unity.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_InScene;     // false for prefabs (assets): no life cycle until instantiated
		internal bool m_Placeholder; // stands for art that isn't here: missing parts are made on demand
		internal List<Type> m_Lacks; // components its placeholder prefab doesn't hold (its .prefab.json sets them null)

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			m_InScene = inScene;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (inScene) Engine.s_Objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_ActiveSelf) return false;
				return true;
			}
		}
		internal bool IsLive { get { return m_InScene && !m_Destroyed && activeInHierarchy; } }
		public bool CompareTag(string tag) { return this.tag == tag; }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			Engine.Refresh(this);
		}

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Engine.s_Objects.ToArray())
			{
				if (go.m_Destroyed || go.name != parts[0] || !go.activeInHierarchy) continue;
				if (name.StartsWith("/") && go.m_Transform.m_Parent != null) continue;
				if (parts.Length == 1) return go;
				Transform t = go.m_Transform.Find(string.Join("/", parts, 1, parts.Length - 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null here, unlike Unity, which throws.
			return Engine.s_Objects.Find(go => !go.m_Destroyed && go.tag == tag && go.activeInHierarchy);
		}

		/// <summary>
		/// Every primitive type gets a MeshRenderer and a BoxCollider but no MeshFilter, unlike
		/// Unity, which adds a MeshFilter and a collider shaped to the type, such as a
		/// SphereCollider for a sphere.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<MeshRenderer>();
			go.AddComponent<BoxCollider>(); // the game makes cubes only
			return go;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) { return Engine.AddComponent(this, componentType); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			return m_Placeholder ? Engine.AddPlaceholderComponent(this, type) : null;
		}
		public T[] GetComponents<T>() { return Engine.Collect<T>(this, false, true, false).ToArray(); }
		public T GetComponentInChildren<T>()
		{
			List<T> found = Engine.Collect<T>(this, true, false, true);
			return found.Count > 0 ? found[0] : GetComponentOrNull<T>();
		}
		T GetComponentOrNull<T>() { return m_Placeholder ? GetComponent<T>() : default(T); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = Engine.Collect<T>(this, true, includeInactive, false);
			// A placeholder prefab's root has the part a real prefab would have; the lists inside it are filled at run time.
			bool root = m_Transform.m_Parent == null || !m_Transform.m_Parent.m_GameObject.m_Placeholder;
			if (found.Count == 0 && root && GetComponentOrNull<T>() is T made) found.Add(made);
			return found.ToArray();
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				if (!t.m_GameObject.activeInHierarchy) continue;
				foreach (Component c in t.m_GameObject.m_Components)
					if (c is T r && !c.m_Destroyed) return r;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			foreach (Transform t in Engine.Tree(m_Transform))
				if (t.m_GameObject.activeInHierarchy) any |= Engine.Send(t.m_GameObject, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}
}
