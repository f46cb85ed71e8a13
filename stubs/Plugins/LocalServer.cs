// Stand-in for the game's file server: a web server on this machine that every WWW request of the game reaches
// through the HTTP proxy setting, so no call leaves the machine. The start and the tests serve a reply for a part of
// a URL (the level bundle, an ad table); anything else answers 404.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class LocalServer
{
	static readonly Dictionary<string, byte[]> replies = new Dictionary<string, byte[]>();
	static HttpListener listener;

	public static void Start()
	{
		lock (replies) {
			replies.Clear();
			if (listener != null)
				return;
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			listener = new HttpListener();
			listener.Prefixes.Add("http://*:" + port + "/");
			listener.Start();
			HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
			Task.Run(Serve);
		}
	}

	public static void Reply(string urlPart, string body)
	{
		lock (replies)
			replies[urlPart] = Encoding.UTF8.GetBytes(body);
	}

	static async Task Serve()
	{
		while (true) {
			HttpListenerContext context = await listener.GetContextAsync();
			string url = context.Request.RawUrl;
			byte[] body = null;
			lock (replies)
				foreach (KeyValuePair<string, byte[]> reply in replies)
					if (url.Contains(reply.Key))
						body = reply.Value;
			context.Response.StatusCode = body == null ? 404 : 200;
			if (body != null)
				context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}
}
