// Stand-in for Unity's WWW (UnityEngine): a real HTTP GET in the background, through the http_proxy of the environment.
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		// Requests not yet answered (Player.RunUntil gives them real time).
		internal static int inFlight;
		volatile bool done;
		byte[] data = new byte[0];
		string failure;

		public WWW(string url)
		{
			Interlocked.Increment(ref inFlight);
			Task.Run(() => Fetch(url));
		}

		async Task Fetch(string address)
		{
			try
			{
				var handler = new HttpClientHandler();
				string proxy = Environment.GetEnvironmentVariable("http_proxy");
				if (string.IsNullOrEmpty(proxy)) handler.UseProxy = false;
				else handler.Proxy = new WebProxy(proxy);
				using (var client = new HttpClient(handler))
				using (HttpResponseMessage response = await client.GetAsync(address))
				{
					data = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
			done = true;
			Interlocked.Decrement(ref inFlight);
		}

		public bool isDone { get { return done; } }
		public override bool keepWaiting { get { return !done; } }
		public string error { get { return done ? failure : null; } }
		public byte[] bytes { get { return done ? data : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public Texture2D texture
		{
			get
			{
				var tex = new Texture2D(2, 2);
				tex.LoadImage(bytes);
				return tex;
			}
		}
	}
}
