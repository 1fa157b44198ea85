// Stand-in for the inside of Unity's engine (UnityEngine), written for this game: the scene's objects, the life cycle
// messages found by reflection, cloning for Instantiate, destruction, and the blank placeholders that stand for missing art.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<KeyValuePair<Object, float>> s_PendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
		static Dictionary<string, Type> s_ComponentTypes;
		static int s_AssemblyCount;
		static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (!s_Methods.TryGetValue(type, out Dictionary<string, MethodInfo> byName)) s_Methods[type] = byName = new Dictionary<string, MethodInfo>();
			if (byName.TryGetValue(name, out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(Declared).Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
					.OrderBy(m => m.GetParameters().Length).FirstOrDefault();
			return byName[name] = found;
		}

		// Calls the method; an exception in it is logged and ends only this call.
		internal static object Invoke(MethodInfo m, object target, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
				args = new object[] { value == null && ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : value };
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}

		internal static object Call(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m != null) return Invoke(m, mb, value);
			Debug.LogError("Trying to call method " + mb.GetType().Name + "." + name + " that does not exist");
			return null;
		}

		// A life cycle message: a method of that name without parameters.
		internal static object Message(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			return m != null && m.GetParameters().Length == 0 ? Invoke(m, mb, null) : null;
		}

		/// <summary>
		/// No check here that go is active, whereas Unity sends no message to an inactive
		/// GameObject.
		/// </summary>
		internal static bool Send(GameObject go, string name, object value)
		{
			bool any = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || c.m_Destroyed) continue;
				MethodInfo m = FindMethod(mb.GetType(), name);
				if (m == null) continue;
				any = true;
				Invoke(m, mb, value);
			}
			return any;
		}

		// ---- life cycle ----

		// Brings the behaviours of go and its children in line with their active state: Awake, OnEnable, OnDisable.
		internal static void Refresh(GameObject go)
		{
			foreach (Transform t in Tree(go.m_Transform))
				foreach (Component c in t.m_GameObject.m_Components.ToArray())
					if (c is MonoBehaviour mb) RefreshBehaviour(mb);
		}

		internal static void RefreshBehaviour(MonoBehaviour mb)
		{
			if (mb.m_Destroyed) return;
			bool live = mb.m_GameObject.IsLive;
			if (live && !mb.m_Awoken)
			{
				mb.m_Awoken = true;
				s_Behaviours.Add(mb);
				Message(mb, "Awake");
				if (mb.m_Destroyed) return;
				live = mb.m_GameObject.IsLive;
			}
			bool want = live && mb.m_Enabled;
			if (want && !mb.m_OnEnabled)
			{
				mb.m_OnEnabled = true;
				Message(mb, "OnEnable");
			}
			else if (!want && mb.m_OnEnabled)
			{
				mb.m_OnEnabled = false;
				Message(mb, "OnDisable");
			}
			if (!live && mb.m_Awoken) Coroutines.Stop(mb, c => true);
		}

		internal static Component AddComponent(GameObject go, Type type, bool placeholder = false, int depth = 1)
		{
			if (type == typeof(Transform)) return go.m_Transform;
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent: '" + type.Name + "' is not a component that can be added");
				return null;
			}
			// Only each attribute's first type is added, where Unity's RequireComponent can name
			// up to three types.
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (req.m_Type0 != null && go.m_Components.All(c => !req.m_Type0.IsInstanceOfType(c))) AddComponent(go, req.m_Type0);
			Component comp = (Component)Activator.CreateInstance(type, true);
			comp.m_GameObject = go;
			go.m_Components.Add(comp);
			InitSerialized(comp, 0);
			// A prefab's part has its fields set before its Awake.
			if (placeholder) FillFields(comp, depth);
			if (comp is MonoBehaviour mb) RefreshBehaviour(mb);
			return comp;
		}

		// Unity's serializer leaves no serialized array, list, string or [Serializable] object null.
		static void InitSerialized(object obj, int depth)
		{
			foreach (FieldInfo f in Fields(obj.GetType()))
			{
				if (!IsSerialized(f) || f.GetValue(obj) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(obj, "");
				else if (t.IsArray && t.GetArrayRank() == 1) f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(obj, Activator.CreateInstance(t));
				else if (depth < 5 && IsSerializableClass(t) && t.GetConstructor(Type.EmptyTypes) != null)
				{
					object v = Activator.CreateInstance(t);
					f.SetValue(obj, v);
					InitSerialized(v, depth + 1);
				}
			}
		}

		// The instance fields of the class chain, below the engine's own base classes.
		static FieldInfo[] Fields(Type type)
		{
			if (s_Fields.TryGetValue(type, out FieldInfo[] fs)) return fs;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(Transform) && t != typeof(object); t = t.BaseType)
				list.AddRange(t.GetFields(Declared));
			return s_Fields[type] = list.ToArray();
		}

		static bool IsSerialized(FieldInfo f)
		{
			return !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}

		static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t);
		}

		static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
			if (t.IsValueType) return t.Namespace == "UnityEngine" || (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly);
			return IsSerializableClass(t);
		}

		// ---- finding ----

		internal static IEnumerable<Transform> Tree(Transform root)
		{
			List<Transform> list = new List<Transform>();
			AddTree(root, list);
			return list;
		}
		static void AddTree(Transform t, List<Transform> list)
		{
			list.Add(t);
			foreach (Transform c in t.m_Children) AddTree(c, list);
		}

		internal static List<T> Collect<T>(GameObject go, bool recursive, bool includeInactive, bool firstOnly)
		{
			List<T> list = new List<T>();
			foreach (Transform t in recursive ? Tree(go.m_Transform) : new[] { go.m_Transform })
			{
				if (!includeInactive && !t.m_GameObject.activeInHierarchy) continue;
				foreach (Component c in t.m_GameObject.m_Components)
				{
					if (c.m_Destroyed || !(c is T r)) continue;
					list.Add(r);
					if (firstOnly) return list;
				}
			}
			return list;
		}

		internal static List<Object> FindObjects(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in s_Objects)
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) list.Add(go);
				foreach (Component c in go.m_Components)
					if (!c.m_Destroyed && type.IsInstanceOfType(c)) list.Add(c);
			}
			return list;
		}

		// ---- destruction ----

		internal static void RunDestroys()
		{
			List<KeyValuePair<Object, float>> due = s_PendingDestroys.FindAll(p => p.Value <= Time.time);
			s_PendingDestroys.RemoveAll(p => p.Value <= Time.time);
			foreach (KeyValuePair<Object, float> p in due) DestroyNow(p.Key);
			s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
			if (obj is GameObject go)
			{
				List<Transform> tree = Tree(go.m_Transform).ToList();
				foreach (Transform t in tree)
					foreach (Component c in t.m_GameObject.m_Components.ToArray())
						if (c is MonoBehaviour mb && mb.m_OnEnabled && !mb.m_Destroyed) { mb.m_OnEnabled = false; Message(mb, "OnDisable"); }
				foreach (Transform t in tree)
				{
					foreach (Component c in t.m_GameObject.m_Components.ToArray())
					{
						if (c.m_Destroyed) continue;
						if (c is MonoBehaviour mb && mb.m_Awoken) Message(mb, "OnDestroy");
						c.m_Destroyed = true;
					}
					t.m_GameObject.m_Destroyed = true;
				}
				if (go.m_Transform.m_Parent != null) go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
				s_Objects.RemoveAll(g => g.m_Destroyed);
				return;
			}
			if (obj is Component comp)
			{
				if (comp is MonoBehaviour mb)
				{
					if (mb.m_OnEnabled) { mb.m_OnEnabled = false; Message(mb, "OnDisable"); }
					if (mb.m_Awoken) Message(mb, "OnDestroy");
				}
				comp.m_Destroyed = true;
				comp.m_GameObject.m_Components.Remove(comp);
				return;
			}
			obj.m_Destroyed = true;
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.m_GameObject;
			if (srcGo == null)
			{
				Object copy = original.CloneShallow();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(srcGo, null, map);
			root.name = srcGo.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map.ToArray())
				if (pair.Key is Component src && !(src is Transform)) CopyFields(src, pair.Value, map);
			Refresh(root);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name, true) { m_ActiveSelf = src.m_ActiveSelf, m_Placeholder = src.m_Placeholder, m_Lacks = src.m_Lacks, tag = src.tag, layer = src.layer, hideFlags = src.hideFlags };
			map[src] = go;
			map[src.m_Transform] = go.m_Transform;
			go.m_Transform.localPosition = src.m_Transform.localPosition;
			go.m_Transform.localRotation = src.m_Transform.localRotation;
			go.m_Transform.localScale = src.m_Transform.localScale;
			if (parent != null) { go.m_Transform.m_Parent = parent; parent.m_Children.Add(go.m_Transform); }
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_GameObject = go;
				if (c is Behaviour b) ((Behaviour)copy).m_Enabled = b.m_Enabled;
				go.m_Components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.m_Transform.m_Children.ToArray())
				if (!child.m_Destroyed) CopyTree(child.m_GameObject, go.m_Transform, map);
			return go;
		}

		// Copies what Unity would: the serialized fields of the game's classes, all the data of the stand-ins' own classes.
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			bool engineType = src.GetType().Assembly == typeof(Engine).Assembly;
			foreach (FieldInfo f in Fields(src.GetType()))
				if ((engineType || IsSerialized(f)) && !f.IsInitOnly && IsSerializableType(f.FieldType))
					f.SetValue(dst, Remap(f.GetValue(src), map, 0));
		}

		// A reference to an object inside the cloned tree becomes a reference to its clone; arrays, lists and
		// serializable objects are copied.
		static object Remap(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null || value is string || value.GetType().IsPrimitive) return value;
			if (value is Object o) return map.TryGetValue(o, out object r) ? r : o;
			if (value is Array a)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map, depth), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map, depth));
				return copy;
			}
			if (depth < 6 && IsSerializableClass(value.GetType()))
			{
				object copy = s_MemberwiseClone.Invoke(value, null);
				for (Type t = value.GetType(); t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(Declared))
						if (!f.IsInitOnly) f.SetValue(copy, Remap(f.GetValue(value), map, depth + 1));
				return copy;
			}
			return value;
		}

		// ---- placeholders for missing art ----

		internal static GameObject MakePlaceholder(string name)
		{
			GameObject go = new GameObject(name, false) { m_Placeholder = true };
			Type t = ComponentType(name);
			if (t != null) FillFields(AddComponent(go, t), 0);
			// The game's screens are saved inactive (unless their values say otherwise): its UIManager wakes them through UIBase.Show, after OnShow.
			for (Type b = t; b != null; b = b.BaseType)
				if (b.Name == "UIBase") go.m_ActiveSelf = false;
			return go;
		}

		internal static Transform MakeChild(GameObject parent, string name)
		{
			GameObject go = new GameObject(name, parent.m_InScene) { m_Placeholder = parent.m_Placeholder };
			go.m_Transform.m_Parent = parent.m_Transform;
			parent.m_Transform.m_Children.Add(go.m_Transform);
			return go.m_Transform;
		}

		internal static Component AddPlaceholderComponent(GameObject go, Type type)
		{
			if (type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type) || typeof(Transform).IsAssignableFrom(type)) return null;
			if (go.m_Lacks != null && go.m_Lacks.Contains(type)) return null;
			return AddComponent(go, type, true);
		}

		// The component and GameObject fields a prefab would fill get blank children named after the field;
		// so do those of the serializable objects it holds.
		static void FillFields(Component comp, int depth) { if (comp != null) FillFields(comp, comp.transform, depth); }

		static void FillFields(object target, Transform host, int depth)
		{
			if (depth >= 6) return;
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				Type t = f.FieldType;
				object value = f.GetValue(target);
				// A field hidden from the inspector holds only what the code sets: a prefab leaves it empty.
				if (f.IsStatic || !IsSerialized(f) || (value as Object) || f.IsDefined(typeof(HideInInspector), false)) continue;
				if (t == typeof(GameObject)) f.SetValue(target, host.Find(f.Name).gameObject);
				else if (t == typeof(Transform)) f.SetValue(target, host.Find(f.Name));
				else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !typeof(Transform).IsAssignableFrom(t))
				{
					GameObject child = host.Find(f.Name).gameObject;
					Component c = child.m_Components.FirstOrDefault(x => t.IsInstanceOfType(x)) ?? AddComponent(child, t, true, depth + 1);
					f.SetValue(target, c);
					FillFields(c, depth + 1);
				}
				else if (IsSerializableClass(t) && t.GetConstructor(Type.EmptyTypes) != null)
				{
					if (value == null) f.SetValue(target, value = Activator.CreateInstance(t));
					FillFields(value, host, depth + 1);
				}
			}
		}

		internal static Type ComponentType(string name)
		{
			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
			if (s_AssemblyCount != assemblies.Length)
			{
				s_AssemblyCount = assemblies.Length;
				s_ComponentTypes = new Dictionary<string, Type>();
				foreach (Assembly asm in assemblies)
				{
					if (asm.IsDynamic || asm.FullName.StartsWith("System") || asm.FullName.StartsWith("Microsoft")) continue;
					Type[] types;
					try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
					foreach (Type t in types)
						if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition && (!s_ComponentTypes.ContainsKey(t.Name) || t.Assembly != typeof(Engine).Assembly))
							s_ComponentTypes[t.Name] = t;
				}
			}
			return s_ComponentTypes.TryGetValue(name, out Type found) ? found : null;
		}

		// A blank asset of the type asked for (sound, texture, material, animator controller...).
		internal static Object CreateAsset(Type type, string name)
		{
			if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
			Object o;
			try { o = (Object)Activator.CreateInstance(type, true); }
			catch (MissingMethodException) { o = (Object)RuntimeHelpers.GetUninitializedObject(type); }
			o.name = name;
			return o;
		}
	}
}
