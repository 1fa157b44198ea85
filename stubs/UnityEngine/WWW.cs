// Stand-in for Unity's WWW and AssetBundle (UnityEngine), written for this game: file:// read from disk, http(s)://
// fetched through .NET in the background; any other URL (a jar: URL) fails with error set, as off the device.
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient();
		volatile bool m_Done;
		byte[] m_Bytes;
		string m_Error;

		public WWW(string url)
		{
			this.url = url;
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				string path = url.Substring(7);
				try { m_Bytes = File.ReadAllBytes(path); }
				catch (Exception e) { m_Error = "Couldn't open file " + path + ": " + e.Message; }
				m_Done = true;
			}
			else if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				System.Threading.Tasks.Task.Run(Fetch);
			else
			{
				m_Error = "Unsupported URL: " + url;
				m_Done = true;
			}
		}

		async System.Threading.Tasks.Task Fetch()
		{
			try
			{
				using (HttpResponseMessage response = await s_Client.GetAsync(url))
				{
					m_Bytes = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e) { m_Error = e.Message; }
			m_Done = true;
		}

		public string url { get; private set; }
		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Done ? 1f : 0f; } }
		public string error { get { return m_Done ? m_Error : null; } }
		public byte[] bytes { get { return m_Done && m_Bytes != null ? m_Bytes : new byte[0]; } }
		public string text { get { return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); } }
		public Texture2D texture
		{
			get
			{
				Texture2D tex = new Texture2D(2, 2);
				tex.LoadImage(bytes);
				return tex;
			}
		}
		// What this reads is never an asset bundle (none ship with the game).
		public AssetBundle assetBundle
		{
			get
			{
				Debug.LogError("The asset bundle '" + url + "' can't be loaded: the data is not an asset bundle");
				return null;
			}
		}
		public void Dispose() { }
	}

	public class AssetBundle : Object
	{
		public Object mainAsset { get { return null; } }
		public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest(); }
		public void Unload(bool unloadAllLoadedObjects) { m_Destroyed = true; }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get { return null; } }
	}
}
