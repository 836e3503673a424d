// Stand-in for the App42 cloud SDK's entry points (ShepHertz App42 for Unity): App42API and ServiceAPI
// build the services; the keys are kept but the stand-in server does not check them.
using System;

namespace com.shephertz.app42.paas.sdk.csharp
{
	using game;
	using pushNotification;
	using storage;

	public static class App42API
	{
		static ServiceAPI serviceAPI = new ServiceAPI(string.Empty, string.Empty);
		static string loggedInUser;

		public static void Initialize(string apiKey, string secretKey)
		{
			serviceAPI = new ServiceAPI(apiKey, secretKey);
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
			return serviceAPI.BuildPushNotificationService();
		}
	}

	public class ServiceAPI
	{
		readonly string apiKey, secretKey;

		public ServiceAPI(string apiKey, string secretKey)
		{
			this.apiKey = apiKey;
			this.secretKey = secretKey;
		}

		public ScoreBoardService BuildScoreBoardService()
		{
			return new ScoreBoardService();
		}

		public StorageService BuildStorageService()
		{
			return new StorageService();
		}

		public PushNotificationService BuildPushNotificationService()
		{
			return new PushNotificationService();
		}
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.session
{
	// Marker: the game imports this namespace but uses nothing from it.
	public static class SessionNamespace { }
}
