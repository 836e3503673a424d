/*
 * Sets up App42 push notifications on Android. Awake initializes App42 with keys from Constant and
 * publishes the instance. RegisterForPush sets App42's logged-in user to FBHandler's fbUserId and
 * registers through the Java App42PushService, which reports the device id back to StoreDeviceId.
 * That id is saved in PlayerPrefs and stored with App42; DeletDeviceToken later removes it using
 * the saved value. Success shows a non-empty message in a popup and starts a database fetch.
 */
using UnityEngine;

using com.shephertz.app42.paas.sdk.csharp;

public class PushSample : MonoBehaviour {

	private AndroidJavaObject playerActivityContext=null;
	
	/// <summary>
	/// This value must match the public StoreDeviceId method name below, or the Java side cannot
	/// reach it.
	/// </summary>
	public const string UnityRegistrationMethod = "StoreDeviceId"; // this method will be called from java bridge
	public static PushSample Instance;
	AndroidJavaObject testobj;
	public GameObject popUpPushMSG;
	public UILabel lblPushMSg;
	
	AssemblyCSharp.Constant cons = new AssemblyCSharp.Constant();
	
	void Awake()
	{
	    App42API.Initialize(cons.apiKey, cons.secretKey);
		Instance = this;
	}
	void OnGUI()
	{
		
	}
	
	string pushString;
	
	string myMsg = "Hi I am using Push App42";
	
	public string app42Response = string.Empty;
	public void sendPushToUser(string userName, string msg) 
	{
		App42API.BuildPushNotificationService().SendPushMessageToUser(userName,msg, new Callback());
	}
	public void sendPushToAll(string msg) 
	{
		App42API.BuildPushNotificationService().SendPushMessageToAll(msg, new Callback());
	}
		
	void Start () 
	{
		
	}
	public void  RegisterForPush() 
	{
		Debug.Log("push Register");
		App42API.SetLoggedInUser(FBHandler.Instance.fbUserId);
		pushString += "\tcalled 1\t";
		RegisterForPush_1();
		getLastMessage();
	}
	public void RegisterForPush_1()
	{
		pushString += "\tcalled 2\t";
		Debug.Log("push Register 2");
		// Call with an object array passes its elements as separate arguments to the Java method.
		object [] projectNumber = {cons.GoogleProjectNo};
		object [] registerationParams = {cons.CallBackMethod,gameObject.name,UnityRegistrationMethod}; // {method to be called on registeration, name of the game object, name of the method}
		
			// AndroidJavaClass works only in an Android player; the using blocks dispose both
			// wrappers.
			using(AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				
				playerActivityContext = unity.GetStatic<AndroidJavaObject>("currentActivity");
				
				using(AndroidJavaClass javaClass = new AndroidJavaClass("com.shephertz.app42.android.pushservice.App42PushService"))
				{
					if(javaClass != null)
					{
						testobj = javaClass.CallStatic<AndroidJavaObject>("instance",playerActivityContext);
						testobj.Call("setProjectNo",projectNumber);
						testobj.Call("registerForNotification",registerationParams);
						
						
					}
				}
				
			}
		pushString += "\tcalled 3\t";
		}
	
	public void getLastMessage()
	{
		object [] projectNumber = {cons.GoogleProjectNo};
		object [] registerationParams = {cons.CallBackMethod,gameObject.name,UnityRegistrationMethod};
		using(AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				
				playerActivityContext = unity.GetStatic<AndroidJavaObject>("currentActivity");
				using(AndroidJavaClass javaClass = new AndroidJavaClass("com.shephertz.app42.android.pushservice.App42PushService"))
				{
					if(javaClass != null)
					{
						testobj = javaClass.CallStatic<AndroidJavaObject>("instance",playerActivityContext);
						testobj.Call("getLastMessage");
					}
				}
			}
		}
	
	public void StoreDeviceId(string deviceId)
	{
		pushString += "\tStoredDevice 3\t";
		Debug.Log(UnityRegistrationMethod);
		PlayerPrefs.SetString("AndroidDeviceToken",deviceId);
		// The token is stored under the user that RegisterForPush set as logged in, with no
		// callback passed.
		App42API.BuildPushNotificationService().StoreDeviceToken(App42API.GetLoggedInUser(), deviceId,cons.DeviceType, null);
	}
	
	public void DeletDeviceToken()
	{
		Debug.Log("DeletDeviceToken");
		pushString += "\tDeletDevice 3\t";
		// The deletion uses fbUserId and the token StoreDeviceId saved in PlayerPrefs.
		App42API.BuildPushNotificationService().DeleteDeviceToken(FBHandler.Instance.fbUserId, PlayerPrefs.GetString("AndroidDeviceToken"),null);
	}
	
	public void BtnOk()
	{
		popUpPushMSG.SetActive(false);
	}
	
	public void Success(string msg)
	{
		Debug.Log("Success");
		FBHandler.Instance.test+="\t"+msg;
		// An empty message leaves the popup hidden and skips the fetch.
		if(msg!=string.Empty)
		{
			popUpPushMSG.SetActive(true);
			lblPushMSg.text = msg;
			Debug.Log("Push Message is Here: "+msg);
			app42Response = string.Empty;
			Debug.Log("msg...");
			StorageTest.Instance.FetchDataFromDB(); 
			
		}
	}
}
