// Stand-in for Unity's Resources and TextAsset (UnityEngine), written for this game: a file under the resources folder
// is a TextAsset; what isn't there is art, given as a blank placeholder of the type asked for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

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

		internal static void Reset() { s_Loaded.Clear(); }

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
			if (type == typeof(Object) || type == typeof(GameObject)) return Engine.MakePlaceholder(name);
			if (typeof(Component).IsAssignableFrom(type)) return Engine.MakePlaceholder(name).GetComponent(type);
			return Engine.CreateAsset(type, name);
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
	}
}
