// Stand-in for Unity's Application (UnityEngine), written for this game: quitting, the platform (the phone's), and the data folders
// (GAME_PERSISTENT_PATH, GAME_STREAMING_ASSETS_PATH, GAME_RESOURCES_PATH, GAME_DATA_PATH override them).
using System;
using System.IO;

namespace UnityEngine
{
	public sealed class Application
	{
		static string s_Repo;

		public static void Quit() { FrameLoop.QuitRequested = true; }
		/// <summary>
		/// Always Android in this stub, whereas Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// Fixed here, whereas Unity reports the device's current connection.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		/// <summary>
		/// Only logs in this stub; Unity would open the address.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		public static string persistentDataPath
		{
			get
			{
				string path = Setting("GAME_PERSISTENT_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
				Directory.CreateDirectory(path);
				return path;
			}
		}
		public static string streamingAssetsPath { get { return Setting("GAME_STREAMING_ASSETS_PATH") ?? Path.Combine(Repo, "src", "StreamingAssets"); } }
		public static string dataPath { get { return Setting("GAME_DATA_PATH") ?? Path.Combine(Repo, "src"); } }
		internal static string resourcesPath { get { return Setting("GAME_RESOURCES_PATH") ?? Path.Combine(Repo, "src", "Resources"); } }

		static string Setting(string name)
		{
			string value = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(value) ? null : value;
		}

		// The repository: the first folder holding src/Game.csproj above the working directory, else above the program.
		static string Repo
		{
			get
			{
				if (s_Repo == null)
					s_Repo = FindRepo(Directory.GetCurrentDirectory()) ?? FindRepo(AppContext.BaseDirectory) ?? Directory.GetCurrentDirectory();
				return s_Repo;
			}
		}
		static string FindRepo(string dir)
		{
			for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
				if (File.Exists(Path.Combine(d.FullName, "src", "Game.csproj"))) return d.FullName;
			return null;
		}
	}
}
