// Stand-in for Unity's PlayerPrefs (UnityEngine), written for this game: keys kept in a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Keys live in one in-memory store, read from a JSON file on first use; this class writes them
	/// only in Save, while Unity also writes them when the player quits.
	/// </summary>
	public sealed class PlayerPrefs
	{
		public sealed class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		static Store s_Store;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Store Data
		{
			get
			{
				if (s_Store == null)
					s_Store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
				return s_Store;
			}
		}

		public static void SetInt(string key, int value) { DeleteKey(key); Data.Ints[key] = value; }
		public static void SetFloat(string key, float value) { DeleteKey(key); Data.Floats[key] = value; }
		public static void SetString(string key, string value) { DeleteKey(key); Data.Strings[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Data.Ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Data.Floats.TryGetValue(key, out float v) ? v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Data.Strings.TryGetValue(key, out string v) ? v : defaultValue; }
		static void DeleteKey(string key) { Data.Ints.Remove(key); Data.Floats.Remove(key); Data.Strings.Remove(key); }
		public static void DeleteAll() { s_Store = new Store(); }
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Data)); }
	}
}
