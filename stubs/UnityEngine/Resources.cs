// Stand-in for Unity's Resources and TextAsset (UnityEngine), written for this game: a file under the resources folder
// is a TextAsset; what isn't there is art, given as a blank placeholder of the type asked for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] m_Bytes = new byte[0];

		public TextAsset() { }
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

		public byte[] bytes { get { return m_Bytes; } }
		public string text { get { return new UTF8Encoding(false).GetString(m_Bytes).TrimStart('\uFEFF'); } }
		public override string ToString() { return text; }
	}

	public sealed class Resources
	{
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) ? path : path + "|" + systemTypeInstance.FullName;
			if (s_Loaded.TryGetValue(key, out Object found) && found) return found;
			return s_Loaded[key] = Make(path, systemTypeInstance);
		}

		static Object Make(string path, Type type)
		{
			string name = Path.GetFileName(path);
			string file = Find(path);
			if (file != null && type.IsAssignableFrom(typeof(TextAsset))) return new TextAsset(File.ReadAllBytes(file)) { name = name };
			if (type == typeof(TextAsset)) return null;
			if (type == typeof(Object) || type == typeof(GameObject)) return MakePrefab(path, name);
			if (typeof(Component).IsAssignableFrom(type)) return MakePrefab(path, name).GetComponent(type);
			return Engine.CreateAsset(type, name);
		}

		// The values a prefab holds, where a job needs them, ship beside the resources as <path>.prefab.json:
		// {"[child/path/]ComponentType": {"field": value, ...}, ...}, set on the placeholder's components. A value
		// for an engine object is the path of a part under the prefab's root, "child/path[:ComponentType]";
		// for an asset, a name (a blank asset); null, none. A component type set to null is one the prefab
		// doesn't hold (a script the game adds at run time): asking the placeholder for it finds none.
		// "GameObject" in place of a component type holds the part's state: {"activeSelf": false} is a part
		// saved inactive.
		static GameObject MakePrefab(string path, string name)
		{
			GameObject go = Engine.MakePlaceholder(name);
			string file = Path.Combine(Application.resourcesPath, path + ".prefab.json");
			if (!File.Exists(file)) return go;
			JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings { Converters = { new PartConverter(go) } });
			foreach (KeyValuePair<string, JToken> values in JObject.Parse(File.ReadAllText(file)))
			{
				int slash = values.Key.LastIndexOf('/');
				string reference = (slash < 0 ? "" : values.Key.Substring(0, slash)) + ":" + values.Key.Substring(slash + 1);
				GameObject part = slash < 0 ? go : go.transform.Find(values.Key.Substring(0, slash)).gameObject;
				if (values.Key.Substring(slash + 1) == "GameObject")
				{
					part.m_ActiveSelf = (bool)values.Value["activeSelf"];
					continue;
				}
				if (values.Value.Type == JTokenType.Null)
				{
					(part.m_Lacks = part.m_Lacks ?? new List<Type>()).Add(Engine.ComponentType(values.Key.Substring(slash + 1)));
					continue;
				}
				Component comp = (Component)PartConverter.Part(go, reference, typeof(Component));
				// {} only makes the part. A Transform, which Newtonsoft takes for a list, gets its values (localPosition, ...) one by one.
				if (comp is Transform && values.Value.HasValues)
					foreach (JProperty value in ((JObject)values.Value).Properties())
					{
						System.Reflection.PropertyInfo property = typeof(Transform).GetProperty(value.Name);
						property.SetValue(comp, value.Value.ToObject(property.PropertyType, serializer));
					}
				else if (values.Value.HasValues) using (JsonReader reader = values.Value.CreateReader()) serializer.Populate(reader, comp);
			}
			return go;
		}

		class PartConverter : JsonConverter
		{
			readonly GameObject m_Root;
			public PartConverter(GameObject root) { m_Root = root; }
			public override bool CanConvert(Type objectType) { return typeof(Object).IsAssignableFrom(objectType); }
			public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
			{
				return reader.Value == null ? null : Part(m_Root, (string)reader.Value, objectType);
			}
			public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { throw new NotSupportedException(); }

			internal static Object Part(GameObject root, string reference, Type type)
			{
				// An asset (material, texture, ...) is art: a blank one named after the value.
				if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type) && type != typeof(Object)) return Engine.CreateAsset(type, reference);
				int colon = reference.LastIndexOf(':');
				string path = colon < 0 ? reference : reference.Substring(0, colon);
				Transform part = path.Length == 0 ? root.transform : root.transform.Find(path);
				if (colon >= 0) type = Engine.ComponentType(reference.Substring(colon + 1));
				if (type == typeof(GameObject)) return part.gameObject;
				return type == typeof(Transform) ? part : part.gameObject.GetComponent(type);
			}
		}

		static string Find(string path)
		{
			string dir = Path.Combine(Application.resourcesPath, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir))
				if (string.Equals(Path.GetFileNameWithoutExtension(file), Path.GetFileName(path), StringComparison.OrdinalIgnoreCase)) return file;
			return null;
		}

		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
		public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest { asset = Load(path, type) }; }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
		public static void UnloadAsset(Object assetToUnload) { }
	}
}
