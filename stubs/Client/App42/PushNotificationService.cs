// Stand-in for the App42 SDK's push notification service: tokens and messages are kept per user by
// the stand-in server; nothing reaches a device.
using Newtonsoft.Json.Linq;

namespace com.shephertz.app42.paas.sdk.csharp.pushNotification
{
	public enum DeviceType
	{
		ANDROID
	}

	// Each call's OnSuccess gets an App42Response.
	public class PushNotificationService
	{
		public void StoreDeviceToken(string userName, string deviceToken, DeviceType deviceType, App42CallBack callBack)
		{
			Post("/push/storeDeviceToken", new JObject { ["user"] = userName, ["token"] = deviceToken, ["deviceType"] = deviceType.ToString() }, callBack);
		}

		public void DeleteDeviceToken(string userName, string deviceToken, App42CallBack callBack)
		{
			Post("/push/deleteDeviceToken", new JObject { ["user"] = userName, ["token"] = deviceToken }, callBack);
		}

		public void SendPushMessageToUser(string userName, string message, App42CallBack callBack)
		{
			Post("/push/sendToUser", new JObject { ["user"] = userName, ["message"] = message }, callBack);
		}

		public void SendPushMessageToAll(string message, App42CallBack callBack)
		{
			Post("/push/sendToAll", new JObject { ["message"] = message }, callBack);
		}

		static void Post(string path, JObject request, App42CallBack callBack)
		{
			App42Http.Post(path, request, (json, text) => new App42Response(text), callBack);
		}
	}
}
