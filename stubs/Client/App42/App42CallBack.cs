// Stand-in for the App42 SDK's callback interface, its base response and its exceptions.
using System;

namespace com.shephertz.app42.paas.sdk.csharp
{
	// Called on the game's main loop, a frame or more after the request.
	public interface App42CallBack
	{
		void OnSuccess(object response);
		void OnException(Exception ex);
	}

	// Every result: ToString gives the server's JSON answer.
	public class App42Response
	{
		readonly string strResponse;

		public App42Response(string strResponse)
		{
			this.strResponse = strResponse;
		}

		public override string ToString()
		{
			return strResponse;
		}
	}

	public class App42Exception : Exception
	{
		public App42Exception(string details) : base(details) { }
	}

	// What was asked for does not exist (HTTP 404), e.g. a user without scores.
	public class App42NotFoundException : App42Exception
	{
		public App42NotFoundException(string details) : base(details) { }
	}
}
