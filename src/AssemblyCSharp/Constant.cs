using com.shephertz.app42.paas.sdk.csharp.pushNotification;

namespace AssemblyCSharp
{
	// The App42 keys and push settings PushSample reads.
	public class Constant
	{
		public string apiKey			= "<APP42_API_KEY>";
		public string secretKey			= "<APP42_SECRET_KEY>";
		public string GoogleProjectNo	= "<GOOGLE_PROJECT_NO>";
		// The method of PushSample's object that receives push messages.
		public string CallBackMethod	= "Success";
		public DeviceType DeviceType	= DeviceType.ANDROID;
	}
}
