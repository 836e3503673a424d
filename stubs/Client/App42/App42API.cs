// Stand-in for the App42 cloud SDK's entry points (ShepHertz App42 for Unity): App42API and ServiceAPI
// build the services; the stand-in server checks no keys.
using System;

namespace com.shephertz.app42.paas.sdk.csharp
{
	using game;
	using pushNotification;
	using storage;

	public static class App42API
	{
		static string loggedInUser;

		public static void Initialize(string apiKey, string secretKey)
		{
		}

		public static void SetLoggedInUser(string userName)
		{
			loggedInUser = userName;
		}

		public static string GetLoggedInUser()
		{
			return loggedInUser;
		}

		public static PushNotificationService BuildPushNotificationService()
		{
			return new PushNotificationService();
		}
	}

	public class ServiceAPI
	{
		public ServiceAPI(string apiKey, string secretKey)
		{
		}

		public ScoreBoardService BuildScoreBoardService()
		{
			return new ScoreBoardService();
		}

		public StorageService BuildStorageService()
		{
			return new StorageService();
		}
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.session
{
	// Marker: the game imports this namespace but uses nothing from it.
	public static class SessionNamespace { }
}
