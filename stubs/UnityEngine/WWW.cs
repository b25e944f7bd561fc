// Stand-in for Unity's WWW: a download in the background with HttpClient (loopback addresses only).
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task task;
		string failure;

		public WWW(string url)
		{
			task = Task.Run(async () =>
			{
				try
				{
					var uri = new Uri(url);
					if (!uri.IsLoopback) throw new InvalidOperationException("Cannot connect to destination host " + uri.Host);
					using var response = await client.GetAsync(uri);
					if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				catch (Exception e) { failure = e.Message; }
			});
		}

		internal void WaitDone() => task.Wait();
		public string error => task.IsCompleted ? failure : null;
		/// <summary>
		/// This gives a new blank 8×8 Texture2D whatever was downloaded, unlike Unity's WWW, which
		/// decodes the downloaded image.
		/// </summary>
		public Texture2D texture => new Texture2D(8, 8);
	}
}
