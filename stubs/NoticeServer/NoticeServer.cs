// Stand-in for the game's notice server, written for this game: an HTTP server on this machine's loopback
// that answers every notice request with the notices it holds, in the {"err":0,"data":[...]} answer the game reads.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class NoticeServer
{
	readonly HttpListener m_Listener = new HttpListener();

	// The notices served, as the JSON list of {id, title, type, content, picture, url}; none unless set.
	public string notices = "[]";

	public string url { get; private set; }

	// Listens on a free loopback port.
	public NoticeServer()
	{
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
			byte[] body = Encoding.UTF8.GetBytes("{\"err\":0,\"data\":" + notices + "}");
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	public void Stop() { m_Listener.Close(); }
}
