/*
 * Runs the Facebook sign-in at startup and fills MultiPlayerController with the player's and
 * friends' names, ids and pictures. ICFBLogin first probes the network with one web request while
 * ICDefaultFBLogin counts down a timeout, and whichever finishes first stops the other. The shared
 * stateForIC string decides what a successful probe does: start a default login, or connect to
 * appwarp and register push and leaderboard. After the player's picture loads, RegisterUser
 * fetches the chip count from the chip server into PlayerPrefs and has AmountCalculation pick the
 * table level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FBHandler : MonoBehaviour {
	
	public static FBHandler Instance;
	
	public string fbUserId;
	public string fbUserName;
	public List<string> userNameForLeaderBoard = new List<string>();
	
	public string fbUserFirstName;
	
	public Texture2D fbUserPic;
	
	public UITexture playerPic;
	public UILabel lblPlayerName;
	public UILabel lblPlayerChipes;
	
	
	public GameObject fbLoginScreen;
	
	public GameObject ICLoginScreen;
	WWW wwwFBLogin;
	
	static Dictionary<string , int> bo;
	private List<string> picURL = new List<string>();
	 
	string useridtest=string.Empty;
	
	/// <summary>
	/// Chooses the branch ICFBLogin runs once the probe succeeds; Start sets it to DefaultLogin and
	/// MeCallBack sets it to ServerConnect.
	/// </summary>
	string stateForIC=string.Empty;
	
	public string test=string.Empty;
	
	void Awake()
	{
		Instance = this;
	}
	
	void Start () 
	{
		//if first time
		if(PlayerPrefs.GetInt("IsFBLogin") == 0)
		{
			FacebookAndroid.init(true);
			MultiPlayerController.Instance.helpScreen.SetActive(false);
			MultiPlayerController.Instance.scrollInvitation.SetActive(false);
			MultiPlayerController.Instance.optionScreen.SetActive(false);
			fbLoginScreen.SetActive(true);
		}
		else //not first time 
		{
			stateForIC = "DefaultLogin";
			// Started by name so ICDefaultFBLogin can stop it by the same name.
			StartCoroutine("ICFBLogin");
			MultiPlayerController.Instance.popUpLoading.SetActive(true);
		}
	}
	
	
	public void BtnTryAgain()
	{
		// Reruns Start, so the retry takes the same branch the IsFBLogin flag selects.
		Start();
		ICLoginScreen.SetActive(false);
	}
	

	#region Facebook Android
	
	public void FBLoginFirstTime()
	{
		// Subscribes before asking for login so that FBLogin runs when the session opens.
		FacebookManager.sessionOpenedEvent += FBLogin;
		FacebookAndroid.loginWithReadPermissions(new[] { "email","user_birthday", "user_friends" });
		
	}
	
	#endregion
	
	
	//Get Facebook Details
	public void FBLogin()
	{
		// Unsubscribes at once, so a later session event does not run the fetch again.
		FacebookManager.sessionOpenedEvent -= FBLogin;
		// Clears every list first, so a repeated login does not append duplicate friends or
		// pictures.
		userNameForLeaderBoard.Clear();
		picURL.Clear();
		MultiPlayerController.Instance.FBUserName.Clear();
		MultiPlayerController.Instance.FBUserID.Clear();
		MultiPlayerController.Instance.FBProfilePic.Clear();
		#region Facebook Android
		// Both requests go out without waiting on each other, and each callback handles its own
		// result.
		Facebook.instance.graphRequest("me", MeCallBack);
		Facebook.instance.getFriends(FriendCallBack);
		#endregion	

	}
	
	void MeCallBack(string error, object result)
	{
			
		if(error != null)
		{
			ICLoginScreen.SetActive(true);
			MultiPlayerController.Instance.popUpLoading.SetActive(false);
			return;
		}
		var json = SimpleJSON.JObject.Parse(result.ToString());
		
		fbUserName = (string)json["name"];
		fbUserId = (string)json["id"];		
		fbUserFirstName = (string)json["first_name"];
		
		StartCoroutine(LoadFBUserImage( "http://graph.facebook.com/" + (string)json["id"] +  "/picture?type=small")); 
		//leaderboard
		userNameForLeaderBoard.Add((string)json["name"]+"@"+(string)json["id"]);
		// Makes the next Start take the automatic login path.
		PlayerPrefs.SetInt("IsFBLogin" , 1);
		
		stateForIC = "ServerConnect";
		StartCoroutine("ICFBLogin");
	
	}
	
	IEnumerator ICFBLogin()
	{	
		Debug.Log("hii");
		
		// Only success or failure of this request is used; the body is ignored.
		wwwFBLogin = new WWW("http://google.com");
		StartCoroutine("ICDefaultFBLogin");
		
		yield return wwwFBLogin;
	
		if(wwwFBLogin.isDone == true && wwwFBLogin.error == null) 
		{
			switch(stateForIC)
			{
			case "FirstTimeLogin":
				
				FacebookManager.sessionOpenedEvent += FBLogin;
				FacebookAndroid.loginWithReadPermissions(new[] { "email","user_birthday", "user_friends" });
					
				break;
			case "DefaultLogin":
					
					//click from not first time login
					fbLoginScreen.SetActive(false);
					// Hides the login screen and fetches profile and friends without showing a
					// login dialog.
					FacebookAndroid.init(true);
					FBLogin();
					MultiPlayerController.Instance.popUpLoading.SetActive(true);
					
				break;
			
			case "ServerConnect":
				
				appwarp.Instance.ConnectUser(Instance.fbUserFirstName,Instance.fbUserId);
				
				//Do push-- if not already done
				if(PlayerPrefs.GetInt("IsDeviceTokenStored") == 0)
				{
					PushSample.Instance.RegisterForPush();
					PlayerPrefs.SetInt("IsDeviceTokenStored",1);
				}
				
				
				//leaderboard connect (if not already connected)
				if(PlayerPrefs.GetInt("isIdStored") == 0)
				{
					GUIManager.Instance.GetUserForLeaderBoard(fbUserName,fbUserId);
				}
				break;
			
			
			}
		
		//stop wait time for net
		StopCoroutine("ICDefaultFBLogin");
		 
		Debug.Log("Connected");
		}
		
		else
		{
			//popup LoginScreen internate not connected
			Debug.LogError("NotConnected");
			StopCoroutine("ICDefaultFBLogin");
			ICLoginScreen.SetActive(true);
			MultiPlayerController.Instance.popUpLoading.SetActive(false);
		}
	}
	
	
	IEnumerator ICDefaultFBLogin()
	{	 
		//wait for n seconds
		yield return new WaitForSeconds(60);
		//popup LoginScreen internate not connected
		ICLoginScreen.SetActive(true);
		MultiPlayerController.Instance.popUpLoading.SetActive(false);
		Debug.LogError("NotConnected");
		
		StopCoroutine("ICFBLogin");
	}
	
	IEnumerator LoadFBUserImage( string url)						// Get Player picture from FB 
    {	
        WWW www = new WWW (url);
        yield return www;
		
		fbUserPic = www.texture;
		playerPic.mainTexture = fbUserPic;
		 
		
		lblPlayerName.text = fbUserName;
		
		   // Registration starts only after the picture download finishes.
		   StartCoroutine(RegisterUser());
    }
	
	
	private void FriendCallBack(string error, object result)
	{
	
		if(error != null)
			return;
		var json = SimpleJSON.JObject.Parse(result.ToString());
	
		for(int i=0; i<json["data"].Count ; i++)
		{		
			var obj = json["data"][i];
			
			// Name, id and picture URL are appended together, so index i refers to the same friend
			// in each list; FBProfilePic is later filled in the same order.
			MultiPlayerController.Instance.FBUserName.Add((string)obj["name"]);
			MultiPlayerController.Instance.FBUserID.Add((string)obj["id"]);
			
			picURL.Add("http://graph.facebook.com/" + (string)obj["id"] + "/picture?type=small");
			
			userNameForLeaderBoard.Add((string)obj["name"]+"@"+(string)obj["id"]);
		}
		
		StartCoroutine(LoadFBFriendsImage());
		
		// Runs right after the picture coroutine starts, not after the pictures finish.
		StorageTest.Instance.FetchDataFromDB();
	}
	
	//Load Friends PP
	IEnumerator LoadFBFriendsImage()
	{	int i=0;
		// Loads one picture at a time in list order, which keeps FBProfilePic aligned with
		// FBUserName.
		while(i < picURL.Count)
		{	
			WWW www = new WWW (picURL[i]);
			yield return www;
			MultiPlayerController.Instance.FBProfilePic.Add(www.texture);
       		i++;
		}
	}
	
	
	public void BtnAppRequest()
	{
		
		
		var options = new Dictionary<string,string>() {{"message", "Come play TeenPatti with me!"}};
		FacebookAndroid.showDialog("apprequests",options);
		
	}
	
	public void BtnUpdateChipes()
	{
		// 5000 chips falls in level 9, boot 10, in PlayerLavleManager; the new count is then
		// posted to the server.
		PlayerPrefs.SetInt("PlayerChipes",5000);
		AmountCalculation.Instance.PlayerLavleManager();
		StartCoroutine(UpdateUserScore());
	}
	#region DataBase
	
	public void RegisterUserDummy()
	{
		StartCoroutine(RegisterUser());
	}
	
	IEnumerator RegisterUser()
	{
		string url = "http://chipserver.example/teenpatti/insert_user.php?fb_id="+ fbUserId;
		WWW reg = new WWW (url);
		yield return reg;	
		var Info = SimpleJSON.JObject.Parse(reg.text);
        var msg = Info["Data"][0]; 
		var token = Info["Data"][0];
		
		// msg and token are the same first Data element; when it carries a token, that value
		// becomes the stored chip count and sets the table level.
		if(msg["token"] != null)
		{
			Debug.Log("Resister\t"+(string)msg["token"]);
			
			PlayerPrefs.SetInt("PlayerChipes",token["token"].AsInt);
			
			lblPlayerChipes.text = "$ " +  PlayerPrefs.GetInt("PlayerChipes").ToString();
			AmountCalculation.Instance.PlayerLavleManager();
		}
	}
	
	public void UpdateScore()
	{
		StartCoroutine(UpdateUserScore());
	}
	
	IEnumerator UpdateUserScore()
	{
		string postScore = "http://chipserver.example/teenpatti/update_token.php?fb_id="+fbUserId+"&token="+PlayerPrefs.GetInt("PlayerChipes");
		WWW post = new WWW (postScore);
		yield return post;
		var Info = SimpleJSON.JObject.Parse(post.text);
		var msg = Info["Data"][0];
		var token = Info["Data"][0];
		
		// Stores the token value returned by the server, refreshes the label and pushes the score
		// to the leaderboard.
		if(msg["token"] != null)
		{
			Debug.Log("update\t"+(string)msg["token"]);
			PlayerPrefs.SetInt("PlayerChipes",token["token"].AsInt);
			
			lblPlayerChipes.text ="$ "+ PlayerPrefs.GetInt("PlayerChipes").ToString();
			GUIManager.Instance.UpdateLeaderBoardScore();
			
		}
		
	}
	
	public IEnumerator GetUserScore()
	{
		Debug.Log("getscore\t"+fbUserId);
		string postScore = "http://gamestats.example/teenpatti/amount.php?fb_id="+fbUserId;
		WWW post = new WWW (postScore);
		yield return post;
		
				// The response is only logged; nothing is stored.
				Debug.Log("get responce\t"+post.text);
	}
	
	#endregion
}
