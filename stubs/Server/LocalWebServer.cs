// Stand-in for the event's web servers (participant list, sheet service, content images): serves
// the files under data/ beside this assembly on 127.0.0.1, so no outside address is called.
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

public static class LocalWebServer
{
	public const int Port = 8808;
	public static readonly string BaseUrl = "http://127.0.0.1:" + Port + "/";
	static HttpListener listener;

	/// <summary>Starts once per process; later calls do nothing.</summary>
	public static void Start()
	{
		if (listener != null) return;
		string root = Path.Combine(AppContext.BaseDirectory, "data");
		listener = new HttpListener();
		listener.Prefixes.Add(BaseUrl);
		listener.Start();
		Task.Run(async () =>
		{
			while (true)
			{
				HttpListenerContext context = await listener.GetContextAsync();
				string file = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(context.Request.Url.AbsolutePath.TrimStart('/'))));
				if (file.StartsWith(root) && File.Exists(file))
				{
					byte[] body = File.ReadAllBytes(file);
					context.Response.ContentLength64 = body.Length;
					context.Response.OutputStream.Write(body, 0, body.Length);
				}
				else context.Response.StatusCode = 404;
				context.Response.Close();
			}
		});
	}
}
