// Stand-in for the internet time service that MenuGUI.GetDay asks: an HTTP server on 127.0.0.1 that
// answers every GET with <timestamp time="..."/>, the current UTC time in 100 ns ticks since 1970.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace TimeServer
{
	public static class TimeServer
	{
		static HttpListener listener;
		static string url;

		/// <summary>Starts the server once, on a free port; returns its URL.</summary>
		public static string Start()
		{
			if (listener != null) return url;
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			url = "http://127.0.0.1:" + port + "/actualtime.cgi";
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Task.Run(Serve);
			return url;
		}

		static async Task Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context = await listener.GetContextAsync();
				long ticks = DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;
				byte[] body = Encoding.UTF8.GetBytes("<timestamp time=\"" + ticks + "\" delay=\"0\"/>");
				context.Response.ContentType = "text/xml";
				context.Response.ContentLength64 = body.Length;
				await context.Response.OutputStream.WriteAsync(body, 0, body.Length);
				context.Response.Close();
			}
		}
	}
}
