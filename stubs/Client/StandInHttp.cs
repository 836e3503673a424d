// Shared by the client stand-ins: one HttpClient. The standard http_proxy variable, which .NET obeys,
// points it (and so WWW, AppWarp and App42) at the stand-in server; the game's URLs stay as they are.
using System.Net.Http;

static class StandInHttp
{
	public static readonly HttpClient Client = new HttpClient();
}
