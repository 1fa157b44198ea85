// Stand-in for the game's servers (the notice server, the announcement's and the version check's CDN), written for this
// game: an HTTP server on this machine's loopback that answers each request with the file of its data folder that the
// request's path names (by default the files beside this one: notices.json, GongGao.xml, cdn/versionInfo.txt, the
// notice picture), a JSON file with the server's own address in place of {url}.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class NoticeServer
{
	readonly HttpListener m_Listener = new HttpListener();
	readonly string m_Folder;

	public string url { get; private set; }

	// Listens on a free loopback port; serves the files of the folder given, else its own data.
	public NoticeServer(string folder = null)
	{
		m_Folder = folder ?? Path.Combine(AppContext.BaseDirectory, "NoticeServer");
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		url = "http://127.0.0.1:" + port + "/";
		m_Listener.Prefixes.Add(url);
		m_Listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	void Serve()
	{
		while (m_Listener.IsListening)
		{
			HttpListenerContext context;
			try { context = m_Listener.GetContext(); } catch (HttpListenerException) { return; }
			string file = Path.Combine(m_Folder, context.Request.Url.AbsolutePath.TrimStart('/'));
			if (File.Exists(file))
			{
				byte[] body = File.ReadAllBytes(file);
				if (file.EndsWith(".json")) body = Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(body).Replace("{url}", url));
				context.Response.OutputStream.Write(body, 0, body.Length);
			}
			else context.Response.StatusCode = 404;
			context.Response.Close();
		}
	}

	public void Stop() { m_Listener.Close(); }
}
