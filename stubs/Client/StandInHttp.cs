// Stand-in plumbing: the one HttpClient of WWW, AppWarp and App42, sent to the stand-in server by http_proxy.
using System.Net.Http;

static class StandInHttp
{
	public static readonly HttpClient Client = new HttpClient();
}
