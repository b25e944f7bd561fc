// Stand-in for Unity's WWW: a download in the background with HttpClient (loopback addresses only).
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task task;
		byte[] data = new byte[0];
		string failure;

		public WWW(string url)
		{
			this.url = url;
			task = Task.Run(async () =>
			{
				try
				{
					var uri = new Uri(url);
					if (!uri.IsLoopback) throw new InvalidOperationException("Cannot connect to destination host " + uri.Host);
					using var response = await client.GetAsync(uri);
					if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					else data = await response.Content.ReadAsByteArrayAsync();
				}
				catch (Exception e) { failure = e.Message; }
			});
		}

		internal void WaitDone() => task.Wait();
		public string url { get; }
		public bool isDone => task.IsCompleted;
		public float progress => isDone ? 1 : 0;
		public string error => isDone ? failure : null;
		public byte[] bytes => isDone ? data : new byte[0];
		public string text => Encoding.UTF8.GetString(bytes);

		public Texture2D texture
		{
			get
			{
				var t = new Texture2D(8, 8);
				t.LoadImage(bytes);
				return t;
			}
		}

		public void Dispose() { }
	}
}
