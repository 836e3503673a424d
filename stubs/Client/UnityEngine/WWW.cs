// Stand-in for Unity's WWW: a real HTTP GET through the shared client (the http_proxy variable
// points it at the stand-in server). A coroutine can yield it until isDone.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		volatile bool done;
		string failure;
		byte[] bytes;
		Texture2D picture;

		public WWW(string url)
		{
			Task.Run(() => Fetch(url));
		}

		async Task Fetch(string url)
		{
			try
			{
				using(HttpResponseMessage response = await StandInHttp.Client.GetAsync(url))
				{
					bytes = await response.Content.ReadAsByteArrayAsync();
					if(!response.IsSuccessStatusCode)
						failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch(Exception e)
			{
				failure = e.Message;
			}
			done = true;
		}

		public bool isDone { get { return done; } }

		// Null while running and on a 2xx answer; otherwise what went wrong.
		public string error { get { return done ? failure : null; } }

		public string text { get { return done && bytes != null ? Encoding.UTF8.GetString(bytes) : ""; } }

		// The downloaded picture, when bytes arrived.
		public Texture2D texture
		{
			get
			{
				if(picture is null && done && bytes != null && bytes.Length > 0)
					picture = new Texture2D();
				return picture;
			}
		}
	}
}
