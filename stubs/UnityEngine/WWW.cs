// Stand-in for the Unity engine: WWW (a real HTTP GET) and AssetBundle.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// The GET starts at construction (HttpClient's default handler honours HTTP_PROXY). The answer shows from the
	/// next frame on: each frame first waits for the requests still under way, so runs do not depend on timing.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		internal static readonly List<WWW> pending = new List<WWW>();

		readonly Task<(byte[] data, string error)> request;
		bool done;
		byte[] data;
		string failure;
		Texture2D image;
		AssetBundle bundle;

		public string url { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			request = Get(url);
			pending.Add(this);
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		static async Task<(byte[], string)> Get(string url)
		{
			try {
				using (HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false)) {
					byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!response.IsSuccessStatusCode)
						return (body, (int)response.StatusCode + " " + response.ReasonPhrase);
					return (body, null);
				}
			} catch (Exception e) {
				return (null, e is TaskCanceledException ? "Request timeout" : e.Message);
			}
		}

		/// Called at the start of each frame: the requests made before it are finished.
		internal static void Complete()
		{
			foreach (WWW www in pending.ToArray()) {
				(www.data, www.failure) = www.request.GetAwaiter().GetResult();
				www.done = true;
			}
			pending.Clear();
		}

		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1f : 0f; } }
		public string error { get { return done ? failure : null; } }
		public byte[] bytes { get { return done && data != null ? data : new byte[0]; } }
		public string text { get { return done && data != null ? Encoding.UTF8.GetString(data) : ""; } }

		/// A blank texture (of the PNG's size when the answer is a PNG).
		public Texture2D texture
		{
			get
			{
				if (image == null) {
					byte[] b = bytes;
					bool png = b.Length > 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
					image = png ? new Texture2D(BigEndian(b, 16), BigEndian(b, 20)) : new Texture2D(8, 8);
				}
				return image;
			}
		}

		static int BigEndian(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }

		public AssetBundle assetBundle
		{
			get
			{
				if (bundle == null && done && failure == null)
					bundle = new AssetBundle { name = url };
				return bundle;
			}
		}

	}

	public class AssetBundle : Object { }
}
