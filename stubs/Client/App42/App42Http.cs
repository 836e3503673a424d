// Stand-in plumbing for the App42 SDK: posts a request to the stand-in server (http://app42.example,
// reached through http_proxy; protocol in stubs/Server/App42Server.cs) off the main loop, and hands
// the result or exception to the callback on the main loop through Engine.Post.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace com.shephertz.app42.paas.sdk.csharp
{
	static class App42Http
	{
		const string BaseUrl = "http://app42.example";

		// parse turns the answer's JSON into the result the callback receives; callBack may be null.
		public static void Post(string path, JObject request, Func<JObject, string, object> parse, App42CallBack callBack)
		{
			Task.Run(async () =>
			{
				object result = null;
				Exception error = null;
				try
				{
					StringContent content = new StringContent(request.ToString(Newtonsoft.Json.Formatting.None), Encoding.UTF8, "application/json");
					HttpResponseMessage response = await StandInHttp.Client.PostAsync(BaseUrl + path, content);
					string text = await response.Content.ReadAsStringAsync();
					if(response.IsSuccessStatusCode)
						result = parse(JObject.Parse(text), text);
					else
						error = ToException((int)response.StatusCode, text);
				}
				catch(Exception e)
				{
					error = new App42Exception(e.Message);
				}
				if(callBack == null)
					return;
				Engine.Post(() =>
				{
					if(error == null)
						callBack.OnSuccess(result);
					else
						callBack.OnException(error);
				});
			});
		}

		static App42Exception ToException(int status, string text)
		{
			string details = text;
			try
			{
				details = (string)JObject.Parse(text)["error"]["details"] ?? text;
			}
			catch(Exception)
			{
			}
			if(status == 404)
				return new App42NotFoundException(details);
			return new App42Exception(details);
		}
	}
}
