// Stand-in for UnityEngine's WWW and WWWForm: not Unity's code. It fetches for real through
// UnityWebRequest below: http(s) with the given headers, and file:// URLs.
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine
{
	public class WWW
	{
		readonly Task<UnityWebRequest.Result> fetch;

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			fetch = UnityWebRequest.Fetch(url, postData, headers);
		}

		public string url { get; private set; }
		/// <summary>A fetch takes no simulated time: polling waits for it, so a run is the same each time.</summary>
		public bool isDone { get { WaitUntilDone(); return true; } }
		public byte[] bytes { get { WaitUntilDone(); return fetch.Result.data ?? new byte[0]; } }
		public string error { get { WaitUntilDone(); return fetch.Result.error; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		/// <summary>A texture sized from the image header (PNG); 8x8 when it is not an image.</summary>
		public Texture2D texture
		{
			get
			{
				byte[] b = bytes;
				bool png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
				Texture2D t = png ? new Texture2D(BigEndian(b, 16), BigEndian(b, 20)) : new Texture2D(8, 8);
				t.name = System.IO.Path.GetFileNameWithoutExtension(url);
				return t;
			}
		}

		static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }

		/// <summary>No native request here to release.</summary>
		public void Dispose() { }

		internal void WaitUntilDone() { fetch.Wait(); }
	}

	public class WWWForm
	{
		public Dictionary<string, string> headers { get { return new Dictionary<string, string>(); } }
	}
}

namespace UnityEngine.Networking
{
	/// <summary>The transport under WWW.</summary>
	public static class UnityWebRequest
	{
		public struct Result
		{
			public byte[] data;
			public string error;
		}

		static readonly System.Net.Http.HttpClient client = new System.Net.Http.HttpClient { Timeout = System.TimeSpan.FromSeconds(20) };

		public static async Task<Result> Fetch(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				if (url.StartsWith("file://"))
					return new Result { data = await System.IO.File.ReadAllBytesAsync(new System.Uri(url).LocalPath) };
				var request = new System.Net.Http.HttpRequestMessage(postData == null ? System.Net.Http.HttpMethod.Get : System.Net.Http.HttpMethod.Post, url);
				if (postData != null) request.Content = new System.Net.Http.ByteArrayContent(postData);
				if (headers != null)
					foreach (var h in headers) request.Headers.TryAddWithoutValidation(h.Key, h.Value);
				using (var response = await client.SendAsync(request).ConfigureAwait(false))
				{
					byte[] data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					return new Result { data = data, error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase };
				}
			}
			catch (System.Exception e)
			{
				return new Result { error = e.GetBaseException().Message };
			}
		}
	}
}
