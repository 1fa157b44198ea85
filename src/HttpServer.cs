/*
 * Runs a local HttpListener on port 8080 from a lazily created singleton. Start registers the
 * prefix, starts listening and hands off to a background thread. That thread blocks until one
 * request arrives, sets the static isReceire flag, writes a fixed text body and closes the
 * response. Only the first request is answered; the thread then returns.
 */
using System.IO;
using System.Net;
using System.Threading;
using UnityEngine;

public class HttpServer {

    

    public static bool isReceire = false;
    private HttpListener listen;

    private static HttpServer instance;

    private HttpServer()
    {
        listen = new HttpListener();
    }

    static HttpServer()
    {
    }

    public static HttpServer GetInstance()
    {
        if (instance == null)
        {
            instance = new HttpServer();
        }
        return instance;
    }

    public void Start()
    {
        listen.Prefixes.Add("http://localhost:8080/");
        listen.Start();
        Debug.Log("服务器开启");
        Thread receiveThread = new Thread(new ThreadStart(this.HttpReceive));
        // A background thread does not keep the process alive while it waits in GetContext.
        receiveThread.IsBackground = true;
        receiveThread.Start();
    }

    private void HttpReceive()
    {
        HttpListenerContext cxt = listen.GetContext();
        if (cxt != null)
        {
            isReceire = true;
            using (var sw = new StreamWriter(cxt.Response.OutputStream))
            {
                sw.Write("fuck");
            }
        }
    }
}
