/*
 * Runs the lobby and seating for a five-seat multiplayer card table. It caches each seat's widgets
 * from the scene, checks that the network can be reached before any online action, builds the
 * friend-invite and received-invitation lists, and keeps received invitations in PlayerPrefs.
 * Buttons set stateForIC and start ICTest, which pings a web page and on success dispatches to an
 * IC method that calls appwarp. Later calls from outside arrive at PlayOnTable,
 * AssignPlayerInJoinMode, TurnManager and HandleTurnForLeftUser. Each seat's amount label is
 * renamed to the seated player's username, and GameObject.Find on that name is how seats,
 * occupancy and turns are resolved.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using com.shephertz.app42.gaming.multiplayer.client.SimpleJSON;

/// <summary>
/// Other scripts reach this component through the static Instance field set in Awake, so exactly
/// one should be in the scene.
/// </summary>
public class MultiPlayerController : MonoBehaviour {
	
	public static MultiPlayerController			Instance;
	/// <summary>
	/// FBUserName, FBUserID and FBProfilePic are parallel lists: index k in each describes the same
	/// friend, and that index is used as the toggle name in the invite rows.
	/// </summary>
	public List<string>				FBUserName							= new List<string>();
	public List<string>				FBUserID							= new List<string>();
	public List<Texture2D> 			FBProfilePic						= new List<Texture2D>();
	private List<UIToggle> 			chackBoxInvitation					= new List<UIToggle>();
	/// <summary>
	/// Maps a friend ID to a name for every ticked invite toggle; Dictionary.Add throws if the same
	/// ID is added twice before the next Clear.
	/// </summary>
	public Dictionary<string,string>dictionaryFBListToInvite			= new Dictionary<string, string>();
	/// <summary>
	/// Maps a "name@id" user key to a seat index 0–4; AssignPlayerInJoinMode reads it and ICPlayNow
	/// empties it.
	/// </summary>
	public Dictionary<string,int>	dictionaryPlayerTable				= new Dictionary<string, int>();
	
	/// <summary>
	/// Local positions of the five seat roots as laid out in the scene, captured once in Start;
	/// they are the fixed display slots that JoinTable rotates seats into and ReSetTablePos
	/// restores.
	/// </summary>
	private List<Vector3>			tablePos							= new List<Vector3>();
	private List<UIButton>			btnInviteT							= new List<UIButton>();
	private List<UIButton>			btnJoinT							= new List<UIButton>();
	private List<UITexture>			profilePicT							= new List<UITexture>();
	private List<UILabel>			lblUserNameT						= new List<UILabel>();
	private List<UILabel>			lblAmountT							= new List<UILabel>();
	/// <summary>
	/// Per-seat "ProfileBGForTurn" sprites whose fillAmount shows the turn countdown.
	/// </summary>
	private List<UISprite>			spritesLoading						= new List<UISprite>();
	public GameObject				prfbInviteFb,gridInviteFb,prfbRInvitation,gridRInvitation,gridRoom,prfbRoom;
	
	/// <summary>
	/// Becomes true once friend rows exist, so later opens of the invite list only untick toggles
	/// instead of adding duplicate rows.
	/// </summary>
	private bool					isFBListFachedToInvite;
	public GameObject				optionScreen,gamePlayScreen,helpScreen,scrollFBFriends,scrollInvitation,popUpLoading,popUpCreatTable,errorScreen,playOnTableScreen,internetScreen;
	private List<GameObject>		tableParent							= new List<GameObject>();
	
	/// <summary>
	/// Three card slot positions per seat, captured from the scene so they can be reassigned when
	/// the table is rotated.
	/// </summary>
	private List<Vector3>			player_1_CardsPos					= new List<Vector3>();
	private List<Vector3>			player_2_CardsPos					= new List<Vector3>();
	private List<Vector3>			player_3_CardsPos					= new List<Vector3>();
	private List<Vector3>			player_4_CardsPos					= new List<Vector3>();
	private List<Vector3>			player_5_CardsPos					= new List<Vector3>();
	/// <summary>
	/// The card objects of each seat, moved onto the position lists above by JoinTable and
	/// ReSetTablePos.
	/// </summary>
	private List<GameObject>		player_1_Cars						= new List<GameObject>();
	private List<GameObject>		player_2_Cars						= new List<GameObject>();
	private List<GameObject>		player_3_Cars						= new List<GameObject>();
	private List<GameObject>		player_4_Cars						= new List<GameObject>();
	private List<GameObject>		player_5_Cars						= new List<GameObject>();
	private List<GameObject> 		dealer								= new List<GameObject>();
	
	/// <summary>
	/// Amount label positions per display slot, in the same slot order as tablePos; JoinTable
	/// passes them to Main in rotated order.
	/// </summary>
	private Vector3[] 				lblAmountPos						= new Vector3[5];
	private Vector3[] 				lblTipsAmountPos					= new Vector3[5];
	
	public List<string> 			inGameUserList						= new List<string>();
	/// <summary>
	/// The connectivity request shared by ICTest and its 60-second watchdog ICDefaultTest.
	/// </summary>
	private WWW						wwwPlayNow							= null;
	public bool						isCalledForPlayNow					= false;
	public bool						isCalledForStaticTable				= false;
	
	/// <summary>
	/// Mirrors PlayerPrefs "InvitationCounter"; invitations are kept under keys "Invitation1" to
	/// "InvitationN", 1-based and without gaps.
	/// </summary>
	private int						receivedInvitationCount				= 0;
	/// <summary>
	/// Room chosen by accepting an invitation or picking a listed table; JoinTable joins this room.
	/// </summary>
	public string					roomIdToJoin						= string.Empty;
	public bool						isPreJoin							= false;
	public bool						isJoinSelf							= false;
	public string					joinedTableNo						= string.Empty;
	
	public List<int> 				bootAmount							= new List<int>();
	public List<int> 				maxBet								= new List<int>();
	public List<int> 				roomLenth							= new List<int>();
	public List<string>				roomName							= new List<string>();
	public List<string>				roomIdsForStatic					= new List<string>();
	/// <summary>
	/// Chooses which action ICTest runs once the connectivity check succeeds.
	/// </summary>
	private string					stateForIC							= string.Empty;
	
	private UISprite 				spriteForLoading;
	/// <summary>
	/// Facebook ID to seat picture texture, filled by FillTable and handed to LazzyLoading in
	/// AssignPlayerInJoinMode.
	/// </summary>
	private Dictionary<string,UITexture> imageLoading 					= new Dictionary<string, UITexture>();
	/// <summary>
	/// Username whose turn it is now; TimeOut and StopStartCoroutine look up that player's seat
	/// through it.
	/// </summary>
	public string 					nextMoveToStart 					= string.Empty;
	/// <summary>
	/// Seat index that StartPosForNewRound counts from when it picks who moves first.
	/// </summary>
	public int 						wonPlayerNo							= 0;
	/// <summary>
	/// Five entries, one per seat: the username on that seat's amount label, or an empty string if
	/// the seat is empty.
	/// </summary>
	private List<string>			orderToSendMove						= new List<string>();
	/// <summary>
	/// Local player's seat, 0–4.
	/// </summary>
	public int						myTableNo							= 0;
	
	private void Awake() {
		// Screen sleep is disabled so the device stays awake while waiting for turns.
		Instance = this;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	/// <summary>
	/// Assumes objects "Tables/0" to "Tables/4" exist with their named children. GameObject.Find
	/// returns null for missing or inactive objects, so any missing child throws here. The name
	/// labels are numbered from 1 ("lblUserName1") while the seat folders are numbered from 0.
	/// </summary>
	private void Start() {
		for(int k=0;k<5;k++){
			tablePos.Add(GameObject.Find("Tables/"+k).transform.localPosition);
			tableParent.Add(GameObject.Find("Tables/"+k));
			btnInviteT.Add(GameObject.Find("Tables/"+k+"/btnInvite").GetComponent<UIButton>());
			btnJoinT.Add(GameObject.Find("Tables/"+k+"/btnJoin").GetComponent<UIButton>());
			profilePicT.Add(GameObject.Find("Tables/"+k+"/ProfilePic").GetComponent<UITexture>());
			lblAmountT.Add(GameObject.Find("Tables/"+k+"/lblAmount").GetComponent<UILabel>());
			lblUserNameT.Add(GameObject.Find("Tables/"+k+"/lblUserName"+(k+1)).GetComponent<UILabel>());
			spritesLoading.Add(GameObject.Find("Tables/"+k+"/ProfileBGForTurn").GetComponent<UISprite>());
			spritesLoading[k].enabled = false;
			
			UIEventListener.Get(btnJoinT[k].gameObject).onClick = JoinTable;
			
			// Dealer markers are 1-based in the scene ("Dealer1" to "Dealer5") and all start
			// hidden except index 1.
			dealer.Add(GameObject.Find("MainBG/Dealer"+(k+1)));
			dealer[k].SetActive(false);
		}
		dealer[1].SetActive(true);
		
		// p runs 1..3 to match the scene names P_n_1 to P_n_3, and fills list indices 0..2.
		for(int p=1;p<4;p++){
			player_1_CardsPos.Add(GameObject.Find("P_1_"+p).transform.localPosition);
			player_2_CardsPos.Add(GameObject.Find("P_2_"+p).transform.localPosition);
			player_3_CardsPos.Add(GameObject.Find("P_3_"+p).transform.localPosition);
			player_4_CardsPos.Add(GameObject.Find("P_4_"+p).transform.localPosition);
			player_5_CardsPos.Add(GameObject.Find("P_5_"+p).transform.localPosition);
			
			player_1_Cars.Add(GameObject.Find("P_1_"+p));
			player_2_Cars.Add(GameObject.Find("P_2_"+p));
			player_3_Cars.Add(GameObject.Find("P_3_"+p));
			player_4_Cars.Add(GameObject.Find("P_4_"+p));
			player_5_Cars.Add(GameObject.Find("P_5_"+p));
		}
		
		lblAmountPos[0] = new Vector3(60f,150f,0f);
		lblAmountPos[1] = new Vector3(285f,60f,0f);
		lblAmountPos[2] = new Vector3(270f,-125f,0f);
		lblAmountPos[3] = new Vector3(-270f,-125f,0f);
		lblAmountPos[4] = new Vector3(-285f,60f,0f);
		
		lblTipsAmountPos[0]	= new Vector3(60f,300f,0f);
		lblTipsAmountPos[1]	= new Vector3(295f,200f,0f);
		lblTipsAmountPos[2]	= new Vector3(280f,20f,0f);
		lblTipsAmountPos[3]	= new Vector3(-260f,20f,0f);
		lblTipsAmountPos[4]	= new Vector3(-275f,200f,0f);
		// PlayerPrefs.GetInt returns 0 when the key is absent, so a fresh install also shows the
		// help screen instead of the invitation list.
		if(PlayerPrefs.GetInt("InvitationCounter") == 0){
			helpScreen.SetActive(true);
			scrollInvitation.SetActive(false);
		}
	}
	
	/// <summary>
	/// Started by name so that ICDefaultTest can stop it, because StopCoroutine with a string only
	/// stops coroutines started with that string. It races ICDefaultTest: whichever finishes first
	/// stops the other.
	/// </summary>
	private IEnumerator ICTest(){
		wwwPlayNow = new WWW("http://google.com");
		StartCoroutine("ICDefaultTest");
		popUpLoading.SetActive(true);
		yield return wwwPlayNow;
		string err = wwwPlayNow.error;
		Debug.Log("WWW\t"+wwwPlayNow.isDone+"\terror\t"+err);
		// A request that ends with an error counts as offline: the no-internet popup shows for two
		// seconds and the pending action is dropped.
		if (wwwPlayNow.isDone == false || err != null) { 
			Debug.LogError("NotConnected");
			internetScreen.SetActive(true);
			StartCoroutine(DisableErrorPopUp(internetScreen));
			StopCoroutine("ICDefaultTest");
			popUpLoading.SetActive(false);
		}else{
			Debug.Log(""+stateForIC);
			// A stateForIC value that matches no case runs nothing.
			switch(stateForIC){
			case "PlayNow":
				Debug.Log("PlayNow");
				ICPlayNow();
				break;
			case "PrivateTable":
				ICCreatetable();
				break;
			case "PlayOnTable":
				ICPlayOnTable();
				break;
			case "LeaderBoard":
				GUIManager.Instance.BtnLeaderBoard();
				break;
			}
			StopCoroutine("ICDefaultTest");
			Debug.Log("Connected");
		}
	}
	
	public void BtnLeaderBoard(){
		stateForIC = "LeaderBoard";
		StartCoroutine("ICTest");
	}
	
	/// <summary>
	/// Watchdog: if the request has not come back within 60 seconds, it reports no connection and
	/// stops ICTest by name.
	/// </summary>
	private IEnumerator ICDefaultTest(){
		yield return new WaitForSeconds(60f);
		string err = wwwPlayNow.error;
		popUpLoading.SetActive(false);
		Debug.Log("WWW 2\t"+wwwPlayNow.isDone+"\terror 2\t"+err);
		Debug.LogError("NotConnected");
		internetScreen.SetActive(true);
		StartCoroutine(DisableErrorPopUp(internetScreen));
		StopCoroutine("ICTest");
	}
	
	/// <summary>
	/// Only opens the create-table popup, scaling it to full size over 0.5 s; the connectivity
	/// check runs later through Createtable.
	/// </summary>
	public void BtnPrivateTable(){
		GUIManager.Instance.gameState = "CreatTableScreen";
		popUpCreatTable.SetActive(true);
		TweenScale.Begin(popUpCreatTable,0.5f,new Vector3(1f,1f,1f));
	}
	
	public void BtnPlayNow(){
		stateForIC = "PlayNow";
		StartCoroutine("ICTest");
	}
	
	/// <summary>
	/// Players below level 1 get the error popup. Otherwise the seat map is emptied before asking
	/// appwarp for a room, so seats from an earlier room do not carry over.
	/// </summary>
	public void ICPlayNow(){
		Debug.Log("PlayNow2");
		if(AmountCalculation.Instance.playerLavleNo < 1){
			StartCoroutine(DisableErrorPopUp(errorScreen));
			errorScreen.SetActive(true);
			return;
		}
		isCalledForPlayNow = true;
		GUIManager.Instance.gameState = "GamePlayScreen";
		dictionaryPlayerTable.Clear();
		appwarp.Instance.GetRoomWthProperty();
	}
	
	public void Createtable(){
		stateForIC = "PrivateTable";
		StartCoroutine("ICTest");
	}
	
	public void ICCreatetable(){
		// If the player's level is below the create-table level, the method returns to the main
		// menu, shows the error for two seconds and shrinks the popup to zero over 0.3 s.
		if(AmountCalculation.Instance.playerLavleNo < AmountCalculation.Instance.playerLavleNoForCreateTable){
			GUIManager.Instance.gameState = "MainMenuScreen";
			StartCoroutine(DisableErrorPopUp(errorScreen));
			errorScreen.SetActive(true);
			TweenScale.Begin(popUpCreatTable,0.3f,Vector3.zero);
			return;
		}
		
		GUIManager.Instance.gameState = "GamePlayScreen";
		// The creator always takes seat 0; AssignPlayer fills it and turns the other four seats
		// into invite slots.
		joinedTableNo = ""+0;
		PlayerPrefs.SetInt("IsPrivateTable",1);
		AssignPlayer(0,FBHandler.Instance.fbUserPic,FBHandler.Instance.fbUserFirstName,PlayerPrefs.GetInt("PlayerChipes").ToString());
		appwarp.Instance.CreateTurnBasedRoom();
	}
	
	public void BtnPlayOnTable(){
		stateForIC = "PlayOnTable";
		StartCoroutine("ICTest");
	}
	
	public void ICPlayOnTable(){
		// The five room lists are filled in step by the room-info replies requested below, and
		// PlayOnTable reads them by the same index.
		roomName.Clear();
		roomIdsForStatic.Clear();
		bootAmount.Clear();
		maxBet.Clear();
		roomLenth.Clear();
		
		gridRoom.GetComponent<UIGrid>().Reposition();
		gridRoom.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		// Destroy takes effect at the end of the frame, so the grid is repositioned both before
		// and after the rows are queued for removal.
		foreach (Transform t in gridRoom.transform)
			Destroy(t.gameObject);
		gridRoom.GetComponent<UIGrid>().Reposition();
		gridRoom.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		
		GUIManager.Instance.gameState = "StaticRoomScreen";
		playOnTableScreen.SetActive(true);
		optionScreen.SetActive(false);
		gamePlayScreen.SetActive(false);
		scrollInvitation.SetActive(false);
		helpScreen.SetActive(false);
		
		// Works on a copy so that removing IDs leaves RoomIDList untouched. Each pass picks a
		// random remaining ID, requests it and removes it, so every ID is requested exactly once
		// in shuffled order. With 3 IDs, the picks come from 3, then 2, then 1 candidates.
		List<string> tempStaticRoomId = new List<string>();
		for(int k=0;k<RoomIDList.Instance.StaticRoomIds.Count;k++){
			tempStaticRoomId.Add(RoomIDList.Instance.StaticRoomIds[k]);
		}
		isCalledForStaticTable = true;
		for(int k=0;k<RoomIDList.Instance.StaticRoomIds.Count;k++){
			int id = UnityEngine.Random.Range(0,tempStaticRoomId.Count);
			appwarp.Instance.GetLiveRoomInfo(tempStaticRoomId[id]);
			tempStaticRoomId.Remove(tempStaticRoomId[id]);
		}
	}
	
	public void BtnBackStaticRoomScreen() {
		GUIManager.Instance.gameState = "MainMenuScreen";
		popUpLoading.SetActive(false);
		optionScreen.SetActive(true);
		gamePlayScreen.SetActive(false);
		playOnTableScreen.SetActive(false);
		// Shows the invitation list only if at least one invitation is stored, otherwise the help
		// screen.
		if(PlayerPrefs.GetInt("InvitationCounter") == 0){
			scrollInvitation.SetActive(false);
			helpScreen.SetActive(true);
		}else {
			scrollInvitation.SetActive(true);
			helpScreen.SetActive(false);
		}
		
		gridRoom.GetComponent<UIGrid>().Reposition();
		gridRoom.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		foreach (Transform t in gridRoom.transform)
			Destroy(t.gameObject);
		gridRoom.GetComponent<UIGrid>().Reposition();
		gridRoom.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}
	
	/// <summary>
	/// Waits first and then hides the object, so callers can start it before or after showing that
	/// object.
	/// </summary>
	private IEnumerator DisableErrorPopUp(GameObject obj){
		yield return new WaitForSeconds(2f);
		obj.SetActive(false);
	}
	
	public void FillFBFriendsGrids(){
		GUIManager.Instance.gameState = "InviteScreen";
		dictionaryFBListToInvite.Clear();
		scrollFBFriends.SetActive(true);
		// On the first call, one row is added per friend and each toggle is named with its friend
		// index k, which UpdateChackBoxListForInvitation parses back. With no friends, the flag
		// stays false and the next call tries again.
		if(!isFBListFachedToInvite){
			for(int k=0;k<FBUserName.Count;k++){
				GameObject g = NGUITools.AddChild(gridInviteFb,prfbInviteFb);
				chackBoxInvitation.Add(g.GetComponentInChildren<UIToggle>());
				g.transform.FindChild("UserName").GetComponent<UILabel>().text = ""+FBUserName[k];
				g.gameObject.GetComponentInChildren<UITexture>().mainTexture = FBProfilePic[k];
				g.GetComponentInChildren<UIToggle>().transform.name = ""+k;
				isFBListFachedToInvite = true;
			}
			gridInviteFb.GetComponent<UIGrid>().Reposition();
			gridInviteFb.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		}else{
			// The rows already exist, so every toggle is reset to match the emptied selection
			// dictionary.
			foreach(UIToggle t in chackBoxInvitation)
				t.value = false;
		}
		
	}
	
	/// <summary>
	/// Sends one stored invitation record and one push message per ticked friend; with nothing
	/// ticked, it only returns to the game screen.
	/// </summary>
	public void BtnSendInvitation(){
		foreach(KeyValuePair<string, string> kvp in dictionaryFBListToInvite){
			SimpleJSON.JSONClass invitationJson = new SimpleJSON.JSONClass();
			invitationJson["RoomId"]		= appwarp.Instance.roomIdForInvite;
			invitationJson["SenderId"]		= FBHandler.Instance.fbUserId;
			invitationJson["ReceiverId"]	= kvp.Key;
			invitationJson["UserName"]		= FBHandler.Instance.fbUserName;
			invitationJson["BootAmount"]	= ""+AmountCalculation.Instance.baseAmount;
			invitationJson["ComponentName"]	= "Invitation";
			// CreateTime is written in UTC in the round-trip format, which the receiving side parses
			// back, in any time zone or language, to measure its age.
			invitationJson["CreateTime"]	= ""+System.DateTime.UtcNow.ToString("o");
			
			StorageTest.Instance.StorSingleChallengeToDB(invitationJson.ToString());
			string textToSend = "Hey, "+FBHandler.Instance.fbUserName+" sent you invitation for Teen Pati !";
			PushSample.Instance.sendPushToUser(kvp.Key,textToSend);
		}
		gamePlayScreen.SetActive(true);
		scrollFBFriends.SetActive(false);
		GUIManager.Instance.gameState = "GamePlayScreen";
	}
	
	public void StoreReceivedInvitationInPlayerPref(string jsonString) {
		JSONNode json = JSON.Parse(jsonString);
		// CreateTime is parsed with the invariant culture so the round-trip text reads the same on
		// any device.
		DateTime fromCreateTime 		= DateTime.Parse((string)json["CreateTime"],System.Globalization.CultureInfo.InvariantCulture);
		// Formatting and re-parsing the current time truncates it to the precision of the default
		// string format, whole seconds, which moves the age by less than a second.
		DateTime compareWthCurrTime 	= DateTime.Parse(DateTime.Now.ToString().ToString());
		// Duration() makes the gap absolute, so a timestamp in the future is judged by its
		// distance too.
		TimeSpan Duration 				= compareWthCurrTime.Subtract(fromCreateTime).Duration(); 
		double finleComparedTime 		= Duration.TotalMinutes;
		if(finleComparedTime > 10f ){// after 10 min diable that invitation
			return;
		}
		// Appends at the next 1-based key: with a counter of 2, the record is stored as
		// "Invitation3" and the counter becomes 3.
		receivedInvitationCount 					= PlayerPrefs.GetInt("InvitationCounter");
		receivedInvitationCount++;
		PlayerPrefs.SetString("Invitation"+receivedInvitationCount.ToString(),jsonString);
		PlayerPrefs.SetInt("InvitationCounter",receivedInvitationCount);
	}
	
	public void DisplyReceivedInvitation () { // keep displaying the invitation till your pop up open
		if(PlayerPrefs.GetInt("InvitationCounter") > 0){
			helpScreen.SetActive(false);
			scrollInvitation.SetActive(true);
		}
		// The grid is cleared and rebuilt from PlayerPrefs on each call, dropping expired entries
		// as it goes.
		gridRInvitation.GetComponent<UIGrid>().Reposition();
		gridRInvitation.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		foreach (Transform t in gridRInvitation.transform)
			Destroy(t.gameObject);
		gridRInvitation.GetComponent<UIGrid>().Reposition();
		gridRInvitation.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		
		
		receivedInvitationCount = PlayerPrefs.GetInt("InvitationCounter");
		for(int k=1;k<=receivedInvitationCount;k++){
			
			string jsonString = PlayerPrefs.GetString("Invitation"+k.ToString());
			JSONNode json = JSON.Parse(jsonString);
			DateTime fromCreateTime 		= DateTime.Parse((string)json["CreateTime"],System.Globalization.CultureInfo.InvariantCulture);
			DateTime compareWthCurrTime 	= DateTime.Parse(DateTime.Now.ToString());
			TimeSpan Duration 				= compareWthCurrTime.Subtract(fromCreateTime).Duration();
			double finleComparedTime 		= Duration.TotalMinutes;
			Debug.LogError("finleComparedTime..\t"+finleComparedTime);
			if(finleComparedTime > 10f ){// after 10 min disable that invitation
				// Removing an expired entry shifts each later key down one. For example, with 3
				// stored and k = 2 expired, "Invitation2" takes the value of "Invitation3" and the
				// counter drops to 2. The k-- makes the loop check the entry that moved into slot
				// 2. The old last key stays behind but lies beyond the counter.
				for(int m=k;m<receivedInvitationCount;m++){
					PlayerPrefs.SetString("Invitation"+m.ToString(),PlayerPrefs.GetString("Invitation"+(m+1).ToString()));
				}
				PlayerPrefs.SetInt("InvitationCounter",PlayerPrefs.GetInt("InvitationCounter") - 1);
				receivedInvitationCount = PlayerPrefs.GetInt("InvitationCounter");
				k--;
			}else{
			GameObject g = NGUITools.AddChild(gridRInvitation,prfbRInvitation);
			// The row is named with its 1-based storage index; Accept and Decline parse this name
			// to know which key to remove.
			g.name =""+k;
			UIEventListener.Get(g.transform.FindChild("btnAccept").gameObject).onClick			= BtnAcceptInvitation;
			UIEventListener.Get(g.transform.FindChild("btnDecline").gameObject).onClick			= BtnDeclineInvitation;
			g.transform.FindChild("UserName").GetComponent<UILabel>().text 						= ""+(string)json["UserName"];
			g.transform.FindChild("RoomId").GetComponent<UILabel>().text 						= ""+(string)json["RoomId"];
			g.transform.FindChild("BootAmount").GetComponent<UILabel>().text 					= "Boot Value : "+(string)json["BootAmount"];
			// A hidden copy of the boot amount as a bare number, since the visible label carries
			// prefix text that int.Parse cannot read.
			g.transform.FindChild("BootAmountDummy").GetComponent<UILabel>().text 				= ""+(string)json["BootAmount"];
			}
		}
		gridRInvitation.GetComponent<UIGrid>().Reposition();
		gridRInvitation.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}
	
	/// <summary>
	/// Joining needs at least three times the boot amount in chips: for a boot of 100, 300 chips
	/// pass and 299 show the error. On success, it requests live info for the invited room and then
	/// removes the invitation from storage.
	/// </summary>
	private void BtnAcceptInvitation(GameObject g){
		GameObject de = g.transform.parent.gameObject;
		int finalBootAmount = int.Parse(de.transform.FindChild("BootAmountDummy").GetComponent<UILabel>().text);
		if(PlayerPrefs.GetInt("PlayerChipes") < finalBootAmount*3){
			StartCoroutine(DisableErrorPopUp(errorScreen));
			errorScreen.SetActive(true);
			return;
		}
		GUIManager.Instance.gameState = "GamePlayScreen";
		isJoinSelf		= false;
		isPreJoin		= true;
		popUpLoading.SetActive(true);
		string roomIds	= de.transform.FindChild("RoomId").GetComponent<UILabel>().text;
		AmountCalculation.Instance.SetValue(int.Parse(de.transform.FindChild("BootAmountDummy").GetComponent<UILabel>().text));
		roomIdToJoin	= roomIds;
		appwarp.Instance.GetLiveRoomInfo(roomIds);
		// Destroy is deferred to the end of the frame, so the row's name can still be read on the
		// next line.
		Destroy(g.transform.parent.gameObject);
		int deleteInvite = int.Parse(g.transform.parent.name);
		// Shifts the later invitations down over the removed one. For example, with a counter of 3
		// and row 1 removed, "Invitation1" takes the value of "Invitation2" and "Invitation2"
		// takes the value of "Invitation3"; the counter then drops to 2.
		for(int l=PlayerPrefs.GetInt("InvitationCounter"),m=deleteInvite;m<l;m++){
			PlayerPrefs.SetString("Invitation"+m.ToString(),PlayerPrefs.GetString("Invitation"+(m+1).ToString()));
		}
		PlayerPrefs.SetInt("InvitationCounter",PlayerPrefs.GetInt("InvitationCounter") - 1);
		StartCoroutine(ResetScrollView());
		if(PlayerPrefs.GetInt("InvitationCounter") == 0){
			scrollInvitation.SetActive(false);
			helpScreen.SetActive(true);
		}else{ 
			scrollInvitation.SetActive(true);
			helpScreen.SetActive(false);
		}
	}
	
	/// <summary>
	/// Same storage removal as accepting, without joining a room.
	/// </summary>
	private void BtnDeclineInvitation(GameObject g){
		Destroy(g.transform.parent.gameObject);
		int deleteInvite = int.Parse(g.transform.parent.name);
		for(int l=PlayerPrefs.GetInt("InvitationCounter"),m=deleteInvite;m<l;m++){
			PlayerPrefs.SetString("Invitation"+m.ToString(),PlayerPrefs.GetString("Invitation"+(m+1).ToString()));
		}
		PlayerPrefs.SetInt("InvitationCounter",PlayerPrefs.GetInt("InvitationCounter") - 1);
		StartCoroutine(ResetScrollView());
		if(PlayerPrefs.GetInt("InvitationCounter") == 0){
			scrollInvitation.SetActive(false);
			helpScreen.SetActive(true);
		}else{
			scrollInvitation.SetActive(true);
			helpScreen.SetActive(false);
		}
	}
	
	/// <summary>
	/// Waits a tenth of a second so the destroyed row has left the hierarchy before the grid lays
	/// itself out again.
	/// </summary>
	private IEnumerator ResetScrollView(){
		yield return new WaitForSeconds(.1f);
		gridRInvitation.GetComponent<UIGrid>().Reposition();
		gridRInvitation.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}
	
	/// <summary>
	/// Builds one row per static room ID and reads index k of the five room lists, so each list
	/// must already hold at least StaticRoomIds.Count entries.
	/// </summary>
	public void PlayOnTable() {
		popUpLoading.SetActive(false);
		gridRoom.GetComponent<UIGrid>().Reposition();
		gridRoom.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		foreach (Transform t in gridRoom.transform)
			Destroy(t.gameObject);
		gridRoom.GetComponent<UIGrid>().Reposition();
		gridRoom.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		
		
		for(int k=0;k<RoomIDList.Instance.StaticRoomIds.Count;k++){
			GameObject g = NGUITools.AddChild(gridRoom, prfbRoom);
			UIEventListener.Get(g.transform.FindChild("btnPlay").gameObject).onClick =	JoinTablePlayOnTable;
			g.transform.FindChild("lblTableName").GetComponent<UILabel>().text = ""+roomName[k];
			g.transform.FindChild("lblBootAmount").GetComponent<UILabel>().text = ""+bootAmount[k];
			g.transform.FindChild("lblMaxBet").GetComponent<UILabel>().text = ""+maxBet[k];
			// Shows the room's player count out of five seats.
			g.transform.FindChild("lblPlayer").GetComponent<UILabel>().text = ""+roomLenth[k]+"/5";
			g.transform.FindChild("lblRoomID").GetComponent<UILabel>().text = ""+roomIdsForStatic[k];
		}
		gridRoom.GetComponent<UIGrid>().Reposition();
		gridRoom.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}
	
	/// <summary>
	/// Same three-times-boot chip rule as accepting an invitation, but the boot and room ID are
	/// read from this room's row labels.
	/// </summary>
	private void JoinTablePlayOnTable(GameObject g){
		GameObject de = g.transform.parent.gameObject;
		int finalBootAmount = int.Parse(de.transform.FindChild("lblBootAmount").GetComponent<UILabel>().text);
		if(PlayerPrefs.GetInt("PlayerChipes") < finalBootAmount*3){
			StartCoroutine(DisableErrorPopUp(errorScreen));
			errorScreen.SetActive(true);
			return;
		}
		GUIManager.Instance.gameState = "GamePlayScreen";
		isJoinSelf		= false;
		isPreJoin		= true;
		popUpLoading.SetActive(true);
		string roomIdsForStatic	= de.transform.FindChild("lblRoomID").GetComponent<UILabel>().text;
		AmountCalculation.Instance.SetValue(int.Parse(de.transform.FindChild("lblBootAmount").GetComponent<UILabel>().text));
		roomIdToJoin	= roomIdsForStatic;
		appwarp.Instance.GetLiveRoomInfo(roomIdsForStatic);
	}
	
	public void BtnBackFBList(){
		GUIManager.Instance.gameState = "GamePlayScreen";
		scrollFBFriends.SetActive(false);
	}
	
	/// <summary>
	/// Leaving the invitation list also disconnects from appwarp and clears the invitation rows.
	/// </summary>
	public void BtnBackInvitation(){
		appwarp.Instance.Disconnect();
		scrollInvitation.SetActive(false);
		optionScreen.SetActive(true);
		foreach (Transform t in gridRInvitation.transform)
			Destroy(t.gameObject);
		gridRInvitation.GetComponent<UIGrid>().Reposition();
		gridRInvitation.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}
	
	/// <summary>
	/// name is the toggle's friend index; switching on adds that friend's ID and switching off
	/// removes it. Removing an ID that is absent does nothing.
	/// </summary>
	public void UpdateChackBoxListForInvitation(string name,bool isActiveate){
		if(isActiveate){
			dictionaryFBListToInvite.Add(FBUserID[int.Parse(name)],FBUserName[int.Parse(name)]);
		}if(!isActiveate){
			print(""+name);
			dictionaryFBListToInvite.Remove(FBUserID[int.Parse(name)]);
		}
	}
	
	/// <summary>
	/// Seats the local player and renames the seat's amount label to the local username so later
	/// lookups by name find it. The loop then makes seats 1–4 invite slots named "lblAmount",
	/// starting at seat 1 whatever playerNo is.
	/// </summary>
	public void AssignPlayer(int playerNo,Texture2D pic,string name,string amount){
		btnInviteT[playerNo].gameObject.SetActive(false);
		btnJoinT[playerNo].gameObject.SetActive(false);
		profilePicT[playerNo].mainTexture = pic;
		lblUserNameT[playerNo].text = name;
		lblAmountT[playerNo].text = amount;
		lblAmountT[playerNo].gameObject.name = appwarp.Instance.username;
		for(int m=1;m<5;m++){
			FillTable(m,true,false,string.Empty,"lblAmount",string.Empty);
		}
	}
	
	/// <summary>
	/// Every seat first shows Join; then each known player fills their seat and queues their
	/// picture. Each key must contain '@': the part before it becomes the shown name and the part
	/// after it the picture ID, so "abc@123" shows "abc" and loads picture 123. A key without '@'
	/// makes Substring throw. Seat values outside 0–4 are skipped.
	/// </summary>
	public void AssignPlayerInJoinMode(){
		isPreJoin = false;
		imageLoading.Clear();
		gamePlayScreen.SetActive(true);
		
		for(int j=0;j<btnJoinT.Count;j++){
			btnJoinT[j].gameObject.SetActive(true);
			btnInviteT[j].gameObject.SetActive(false);
		}
		
		foreach (KeyValuePair<string, int> kvp in dictionaryPlayerTable){
			string tempName = kvp.Key;
			string finalName = tempName.Substring(0,tempName.IndexOf("@"));
			string facebookId = tempName.Substring(tempName.IndexOf("@")+1,tempName.Length -(tempName.IndexOf("@")+1));
			switch(kvp.Value){
			case 0:
				FillTable(0,false,false,finalName,tempName,facebookId);
				break;
			case 1:
				FillTable(1,false,false,finalName,tempName,facebookId);
				break;
			case 2:
				FillTable(2,false,false,finalName,tempName,facebookId);
				break;
			case 3:
				FillTable(3,false,false,finalName,tempName,facebookId);
				break;
			case 4:
				FillTable(4,false,false,finalName,tempName,facebookId);
				break;
			}
		}
		popUpLoading.SetActive(false);
		
		// The pictures are loaded only after every seat has been filled and queued.
		StartCoroutine(LazzyLoading(imageLoading));
		optionScreen.SetActive(false);
		gamePlayScreen.SetActive(true);
		scrollInvitation.SetActive(false);
		helpScreen.SetActive(false);
		playOnTableScreen.SetActive(false);
	}
	
	/// <summary>
	/// The amount label's name is what marks a seat as taken ("lblAmount" means empty, a username
	/// means taken). An empty id queues no picture, and an id already queued makes Dictionary.Add
	/// throw.
	/// </summary>
	public void FillTable(int tableNo,bool isInvite,bool isJoin,string name,string amountLblName,string id){
		btnInviteT[tableNo].gameObject.SetActive(isInvite);
		btnJoinT[tableNo].gameObject.SetActive(isJoin);
		lblUserNameT[tableNo].text = name;
		lblAmountT[tableNo].gameObject.name = amountLblName;
		if(!id.Equals(string.Empty)){
			imageLoading.Add(id,profilePicT[tableNo]);
		}
	}
	
	/// <summary>
	/// Uses its own dictionary so that one late arrival's picture loads without disturbing the
	/// shared imageLoading batch.
	/// </summary>
	public void AssignSingleAvtar(int tableNo,bool isTrue,string user){
			
		string tempName = user;
		string finalName = tempName.Substring(0,tempName.IndexOf("@"));
		string facebookId = tempName.Substring(tempName.IndexOf("@")+1,tempName.Length -(tempName.IndexOf("@")+1));
		
		btnInviteT[tableNo].gameObject.SetActive(false);
		btnJoinT[tableNo].gameObject.SetActive(false);
		lblUserNameT[tableNo].text = finalName;
		lblAmountT[tableNo].gameObject.name = user;
		Dictionary<string,UITexture> imageLoading = new Dictionary<string, UITexture>();
		imageLoading.Add(facebookId,profilePicT[tableNo]);
		StartCoroutine(LazzyLoading(imageLoading));
	}
	
	/// <summary>
	/// Loads the pictures one after another: each request finishes before the next one starts, and
	/// its texture goes onto the matching seat.
	/// </summary>
	private IEnumerator LazzyLoading(Dictionary<string,UITexture> info){
		foreach(KeyValuePair<string, UITexture> detail in info){
			WWW www = new WWW("http://graph.facebook.com/"+detail.Key+"/picture?type=small");
			yield return www;
			detail.Value.mainTexture= www.texture;
		}
	}
	
	
	/// <summary>
	/// The seat number comes from the clicked button's parent name (0–4). The switch then rotates
	/// the table so the local seat is drawn at display slot 0: seat i goes to slot (i − tableNo +
	/// 5) % 5. For tableNo 2, seat 0 goes to slot 3 and seat 3 to slot 1. Cards and amount labels
	/// move by the same mapping, and Main and GUIManager receive the positions in seat order. Seat
	/// 0 needs no rotation.
	/// </summary>
	private void JoinTable(GameObject g){
		isJoinSelf = true;
		appwarp.Instance.JoinRoom(roomIdToJoin);
		int tableNo = int.Parse(g.transform.parent.name);
		joinedTableNo = tableNo.ToString();
		myTableNo  = tableNo;
		wonPlayerNo = tableNo;
		btnInviteT[tableNo].gameObject.SetActive(false);
		btnJoinT[tableNo].gameObject.SetActive(false);
		lblUserNameT[tableNo].text = FBHandler.Instance.fbUserFirstName;
		lblAmountT[tableNo].text = "$"+PlayerPrefs.GetInt("PlayerChipes").ToString();
		lblAmountT[tableNo].gameObject.name = appwarp.Instance.username;
		profilePicT[tableNo].mainTexture = FBHandler.Instance.fbUserPic;
		switch(tableNo){ // here table car arrangement take place
		case 1:
			tableParent[0].transform.localPosition = tablePos[4];
			tableParent[1].transform.localPosition = tablePos[0];
			tableParent[2].transform.localPosition = tablePos[1];
			tableParent[3].transform.localPosition = tablePos[2];
			tableParent[4].transform.localPosition = tablePos[3];
			for(int p=0;p<3;p++){
				player_1_Cars[p].transform.localPosition = player_5_CardsPos[p];
				player_2_Cars[p].transform.localPosition = player_1_CardsPos[p];
				player_3_Cars[p].transform.localPosition = player_2_CardsPos[p];
				player_4_Cars[p].transform.localPosition = player_3_CardsPos[p];
				player_5_Cars[p].transform.localPosition = player_4_CardsPos[p];
			}
			Main.Instance.ResetCardPosition(player_5_CardsPos,player_1_CardsPos,player_2_CardsPos,player_3_CardsPos,player_4_CardsPos);
			Main.Instance.ResetLblPosition(lblAmountPos[4],lblAmountPos[0],lblAmountPos[1],lblAmountPos[2],lblAmountPos[3]);
			GUIManager.Instance.ResetTipsLblPos(lblTipsAmountPos[4],lblTipsAmountPos[0],lblTipsAmountPos[1],lblTipsAmountPos[2],lblTipsAmountPos[3]);
			break;
		case 2:
			tableParent[0].transform.localPosition = tablePos[3];
			tableParent[1].transform.localPosition = tablePos[4];
			tableParent[2].transform.localPosition = tablePos[0];
			tableParent[3].transform.localPosition = tablePos[1];
			tableParent[4].transform.localPosition = tablePos[2];
			for(int p=0;p<3;p++){
				player_1_Cars[p].transform.localPosition = player_4_CardsPos[p];
				player_2_Cars[p].transform.localPosition = player_5_CardsPos[p];
				player_3_Cars[p].transform.localPosition = player_1_CardsPos[p];
				player_4_Cars[p].transform.localPosition = player_2_CardsPos[p];
				player_5_Cars[p].transform.localPosition = player_3_CardsPos[p];
			}
			Main.Instance.ResetCardPosition(player_4_CardsPos,player_5_CardsPos,player_1_CardsPos,player_2_CardsPos,player_3_CardsPos);
			Main.Instance.ResetLblPosition(lblAmountPos[3],lblAmountPos[4],lblAmountPos[0],lblAmountPos[1],lblAmountPos[2]);
			GUIManager.Instance.ResetTipsLblPos(lblTipsAmountPos[3],lblTipsAmountPos[4],lblTipsAmountPos[0],lblTipsAmountPos[1],lblTipsAmountPos[2]);
			break;
		case 3:
			tableParent[0].transform.localPosition = tablePos[2];
			tableParent[1].transform.localPosition = tablePos[3];
			tableParent[2].transform.localPosition = tablePos[4];
			tableParent[3].transform.localPosition = tablePos[0];
			tableParent[4].transform.localPosition = tablePos[1];
			for(int p=0;p<3;p++){
				player_1_Cars[p].transform.localPosition = player_3_CardsPos[p];
				player_2_Cars[p].transform.localPosition = player_4_CardsPos[p];
				player_3_Cars[p].transform.localPosition = player_5_CardsPos[p];
				player_4_Cars[p].transform.localPosition = player_1_CardsPos[p];
				player_5_Cars[p].transform.localPosition = player_2_CardsPos[p];
			}
			Main.Instance.ResetCardPosition(player_3_CardsPos,player_4_CardsPos,player_5_CardsPos,player_1_CardsPos,player_2_CardsPos);
			Main.Instance.ResetLblPosition(lblAmountPos[2],lblAmountPos[3],lblAmountPos[4],lblAmountPos[0],lblAmountPos[1]);
			GUIManager.Instance.ResetTipsLblPos(lblTipsAmountPos[2],lblTipsAmountPos[3],lblTipsAmountPos[4],lblTipsAmountPos[0],lblTipsAmountPos[1]);
			break;
		case 4:
			tableParent[0].transform.localPosition = tablePos[1];
			tableParent[1].transform.localPosition = tablePos[2];
			tableParent[2].transform.localPosition = tablePos[3];
			tableParent[3].transform.localPosition = tablePos[4];
			tableParent[4].transform.localPosition = tablePos[0];
			for(int p=0;p<3;p++){
				player_1_Cars[p].transform.localPosition = player_2_CardsPos[p];
				player_2_Cars[p].transform.localPosition = player_3_CardsPos[p];
				player_3_Cars[p].transform.localPosition = player_4_CardsPos[p];
				player_4_Cars[p].transform.localPosition = player_5_CardsPos[p];
				player_5_Cars[p].transform.localPosition = player_1_CardsPos[p];
			}
			Main.Instance.ResetCardPosition(player_2_CardsPos,player_3_CardsPos,player_4_CardsPos,player_5_CardsPos,player_1_CardsPos);
			Main.Instance.ResetLblPosition(lblAmountPos[1],lblAmountPos[2],lblAmountPos[3],lblAmountPos[4],lblAmountPos[0]);
			GUIManager.Instance.ResetTipsLblPos(lblTipsAmountPos[1],lblTipsAmountPos[2],lblTipsAmountPos[3],lblTipsAmountPos[4],lblTipsAmountPos[0]);
			break;
		}
		// Every seat whose Join button still shows is empty: it now offers Invite instead.
		for(int i=0;i<5;i++){
			// GameObject.Find skips inactive objects, so this test is true only for Join buttons
			// that are still shown.
			if(GameObject.Find("Tables/"+i+"/btnJoin") != null){
				btnJoinT[i].gameObject.SetActive(false);
				btnInviteT[i].gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Player numbers are 1-based and map to Main's per-seat handlers; any other number is ignored.
	/// </summary>
	public void SideShowForPlayer(int playerNo){
		switch(playerNo){
		case 1:
			Main.Instance.BtnSideShow_1();
			break;
		case 2:
			Main.Instance.BtnSideShow_2();
			break;
		case 3:
			Main.Instance.BtnSideShow_3();
			break;
		case 4:
			Main.Instance.BtnSideShow_4();
			break;
		case 5:
			Main.Instance.BtnSideShow_5();
			break;
		}
	}
	
	/// <summary>
	/// Player n marks playerCardSeen[n − 1].
	/// </summary>
	public void CardSeenForPlayer(int playerNo){
		switch(playerNo){
		case 1:
			Main.Instance.playerCardSeen[0] = true;
			break;
		case 2:
			Main.Instance.playerCardSeen[1] = true;
			break;
		case 3:
			Main.Instance.playerCardSeen[2] = true;
			break;
		case 4:
			Main.Instance.playerCardSeen[3] = true;
			break;
		case 5:
			Main.Instance.playerCardSeen[4] = true;
			break;
		}
	}
	
	/// <summary>
	/// 1-based like SideShowForPlayer; TimeOut calls it with myTableNo + 1.
	/// </summary>
	public void PackForPlayer(int playerNo){
		switch(playerNo){
		case 1:
			Main.Instance.BtnPack_1();
			break;
		case 2:
			Main.Instance.BtnPack_2();
			break;
		case 3:
			Main.Instance.BtnPack_3();
			break;
		case 4:
			Main.Instance.BtnPack_4();
			break;
		case 5:
			Main.Instance.BtnPack_5();
			break;
		}
	}
	
	/// <summary>
	/// Each new turn cancels the pending timeout, resets every seat's timer and starts a 15-second
	/// countdown on the next player's seat, found through that player's renamed amount label. If
	/// the turn is the local player's, it plays a sound, vibrates, starts TimeOut and calls Main's
	/// turn method for the local seat.
	/// </summary>
	public void TurnManager(string moveSentBy,string nextMoveTo,string dataToManage){ // use for turn manage while my move come
		Main.Instance.isGameRunning = true;
		StopCoroutine("TimeOut");
		nextMoveToStart = nextMoveTo;
		for(int k=0;k<5;k++){
			spritesLoading[k].enabled = false;
			spritesLoading[k].fillAmount = 0;
		}
		if(GameObject.Find(""+nextMoveTo) != null){
			GameObject de = GameObject.Find(""+nextMoveTo).transform.parent.gameObject;
			spriteForLoading = de.transform.FindChild("ProfileBGForTurn").GetComponent<UISprite>();
			spriteForLoading.enabled = true;
			// The tween drives LoadingBar from 100 to 0 over 15 seconds, the same length TimeOut
			// waits.
			iTweenForTurn.ValueTo(gameObject,iTweenForTurn.Hash("from",100,"to",0,"time",15,"onUpdate","LoadingBar"));
		}
		
		if(nextMoveTo.Equals(appwarp.Instance.username)){
			Main.Instance.inGameSounds[3].Play();
			Handheld.Vibrate();
			StartCoroutine("TimeOut");
			// The local seat is the parent name of the label renamed to the local username: seat 0
			// calls Player_1_Turn and seat 4 calls Player_5_Turn.
			int tableNo = int.Parse(GameObject.Find(appwarp.Instance.username).transform.parent.name);
			switch(tableNo){
			case 0:
				Main.Instance.Player_1_Turn();
				break;
			case 1:
				Main.Instance.Player_2_Turn();
				break;
			case 2:
				Main.Instance.Player_3_Turn();
				break;
			case 3:
				Main.Instance.Player_4_Turn();
				break;
			case 4:
				Main.Instance.Player_5_Turn();
				break;
			}
		}
	}
	
	/// <summary>
	/// Cancels the timeout and hides the current mover's timer sprite; if no label carries that
	/// name, only the timeout is cancelled.
	/// </summary>
	public void StopStartCoroutine(){
		StopCoroutine("TimeOut");
		if(GameObject.Find(""+nextMoveToStart) == null)
			return;
		GameObject de = GameObject.Find(""+nextMoveToStart).transform.parent.gameObject;
		de.transform.FindChild("ProfileBGForTurn").GetComponent<UISprite>().enabled = false;
	}
	
	/// <summary>
	/// Receives the tween value: 40 gives a fillAmount of 0.4.
	/// </summary>
	private void LoadingBar(int newScore){
		spriteForLoading.fillAmount = (float)newScore/100;
	}
	
	/// <summary>
	/// Started by name, so the next TurnManager call can cancel it. If the turn is still the local
	/// player's after 15 seconds, the local seat is packed, passing the 1-based player number.
	/// </summary>
	private IEnumerator TimeOut(){ // for move is not done then pack forcely, it is for who come for it's turn
		yield return new WaitForSeconds(15f);
		if(nextMoveToStart.Equals(appwarp.Instance.username)){
			PackForPlayer(myTableNo+1);
		}
	}
	
	/// <summary>
	/// A seat counts as occupied when no object named "Tables/p/lblAmount" is found, meaning its
	/// label was renamed to a username. The map uses the 1-based keys "1" to "5".
	/// </summary>
	public void PlayerListOfJoinedTable(){
		appwarp.Instance.lableWaitIndicator.text = string.Empty;
		appwarp.Instance.spriteWaiting.SetActive(false);
		myTableNo = int.Parse(GameObject.Find(appwarp.Instance.username).transform.parent.name);
		Main.Instance.isPlayerInTable.Clear();
		for(int p = 0;p<5;p++){
			if(GameObject.Find("Tables/"+p+"/lblAmount") == null){
				Main.Instance.isPlayerInTable.Add(""+(p+1),true);
			}else{
				Main.Instance.isPlayerInTable.Add(""+(p+1),false);
			}
		}
		
		for(int l=0;l<inGameUserList.Count;l++){
			// Each in-game user's seat comes from their renamed label's parent; the name before
			// '@' is shown and the amount text is cleared.
			int tableNumber = int.Parse(GameObject.Find(inGameUserList[l]).transform.parent.name);
			lblUserNameT[tableNumber].text = inGameUserList[l].Substring(0,inGameUserList[l].IndexOf("@"));
			lblAmountT[tableNumber].text = string.Empty;
		}
		StartPosForNewRound(wonPlayerNo);
	}
	
	/// <summary>
	/// Picks who moves first, counting on from wonPlayerNo; seats outside 0–4 pick nothing.
	/// </summary>
	public void StartPosForNewRound(int tableNo){
		Debug.Log("wonPlayerNo...............\t"+wonPlayerNo);
		switch(tableNo){
		case 0:
			Table_0();
			break;
		case 1:
			Table_1();
			break;
		case 2:
			Table_2();
			break;
		case 3:
			Table_3();
			break;
		case 4:
			Table_4();
			break;
		}
	}
	
	/// <summary>
	/// If any of players 2–5 is seated, the turn goes to index 1; with no one in those seats,
	/// nothing is set.
	/// </summary>
	private void Table_0(){
		for(int p=2;p<6;p++){
			if(Main.Instance.isPlayerInTable[""+p]){
				Main.Instance.SetPlayerTurn(1);
				return;
			}
		}
	}
	
	/// <summary>
	/// Each Table_n walks the seats after n in order, wrapping around, and gives the turn to the
	/// first occupied one. Map keys are one more than the turn index: for Table_1, key "3" means
	/// index 2. If none is found, no turn is set.
	/// </summary>
	private void Table_1(){
		if(Main.Instance.isPlayerInTable["3"]){
			Main.Instance.SetPlayerTurn(2);
			return;
		}
		if(Main.Instance.isPlayerInTable["4"]){
			Main.Instance.SetPlayerTurn(3);
			return;
		}
		if(Main.Instance.isPlayerInTable["5"]){
			Main.Instance.SetPlayerTurn(4);
			return;
		}
		if(Main.Instance.isPlayerInTable["1"]){
			Main.Instance.SetPlayerTurn(0);
			return;
		}
	}
	
	/// <summary>
	/// Checks the keys "4", "5", "1", "2", which are indices 3, 4, 0 and 1.
	/// </summary>
	private void Table_2(){
		if(Main.Instance.isPlayerInTable["4"]){
			Main.Instance.SetPlayerTurn(3);
			return;
		}
		if(Main.Instance.isPlayerInTable["5"]){
			Main.Instance.SetPlayerTurn(4);
			return;
		}
		if(Main.Instance.isPlayerInTable["1"]){
			Main.Instance.SetPlayerTurn(0);
			return;
		}
		if(Main.Instance.isPlayerInTable["2"]){
			Main.Instance.SetPlayerTurn(1);
			return;
		}
	}
	
	/// <summary>
	/// Checks the keys "5", "1", "2", "3", which are indices 4, 0, 1 and 2.
	/// </summary>
	private void Table_3(){
		if(Main.Instance.isPlayerInTable["5"]){
			Main.Instance.SetPlayerTurn(4);
			return;
		}
		if(Main.Instance.isPlayerInTable["1"]){
			Main.Instance.SetPlayerTurn(0);
			return;
		}
		if(Main.Instance.isPlayerInTable["2"]){
			Main.Instance.SetPlayerTurn(1);
			return;
		}
		if(Main.Instance.isPlayerInTable["3"]){
			Main.Instance.SetPlayerTurn(2);
			return;
		}
	}
	
	/// <summary>
	/// Checks the keys "1" to "4", which are indices 0 to 3.
	/// </summary>
	private void Table_4(){
		if(Main.Instance.isPlayerInTable["1"]){
			Main.Instance.SetPlayerTurn(0);
			return;
		}
		if(Main.Instance.isPlayerInTable["2"]){
			Main.Instance.SetPlayerTurn(1);
			return;
		}
		if(Main.Instance.isPlayerInTable["3"]){
			Main.Instance.SetPlayerTurn(2);
			return;
		}
		if(Main.Instance.isPlayerInTable["4"]){
			Main.Instance.SetPlayerTurn(3);
			return;
		}
	}
	
	void OnGUI() {
		// Tints every immediate-mode GUI drawn after this point in the frame red.
		GUI.color = Color.red;
	}
	
	/// <summary>
	/// Puts seats, cards and labels back in unrotated order and empties every seat: names and
	/// pictures are cleared, both buttons are shown, labels are renamed to "lblAmount" so the seats
	/// count as empty, and the timers are reset.
	/// </summary>
	public void ReSetTablePos(){
		tableParent[0].transform.localPosition = tablePos[0];
		tableParent[1].transform.localPosition = tablePos[1];
		tableParent[2].transform.localPosition = tablePos[2];
		tableParent[3].transform.localPosition = tablePos[3];
		tableParent[4].transform.localPosition = tablePos[4];
		
		for(int p=0;p<3;p++){
			player_1_Cars[p].transform.localPosition = player_1_CardsPos[p];
			player_2_Cars[p].transform.localPosition = player_2_CardsPos[p];
			player_3_Cars[p].transform.localPosition = player_3_CardsPos[p];
			player_4_Cars[p].transform.localPosition = player_4_CardsPos[p];
			player_5_Cars[p].transform.localPosition = player_5_CardsPos[p];
		}
		for(int p = 0;p<5;p++){
			FillTable(p,true,true,string.Empty,"lblAmount",string.Empty);
			profilePicT[p].mainTexture = null;
			spritesLoading[p].enabled = false;
			spritesLoading[p].fillAmount = 0f;
		}
		if(PlayerPrefs.GetInt("InvitationCounter") == 0){
			scrollInvitation.SetActive(false);
			helpScreen.SetActive(true);
		}
	}
	
	public void DisableLoadingSprite(){
		for(int p = 0;p<5;p++){
			spritesLoading[p].enabled = false;
			spritesLoading[p].fillAmount = 0f;
		}
	}
	
	/// <summary>
	/// Takes a snapshot of who sits where, then walks the seats after the one that left, wrapping
	/// around. Only the client whose own seat is the first occupied one becomes the round starter
	/// and starts appwarp's countdown. For example, if tableNo is 1, seat 2 is empty and seat 3 is
	/// local, this client starts it.
	/// </summary>
	public void HandleTurnForLeftUser(int tableNo){
		print("ingameuserlist\t"+inGameUserList.Count);
		orderToSendMove.Clear();
		for(int p = 0;p<5;p++){
			if(GameObject.Find("Tables/"+p+"/lblAmount") == null){
				orderToSendMove.Add(lblAmountT[p].gameObject.name);
			}else{
				orderToSendMove.Add(string.Empty);
			}
		}
		
		switch(tableNo){
		case 0:
			TableForLeftUser_0();
			break;
		case 1:
			TableForLeftUser_1();
			break;
		case 2:
			TableForLeftUser_2();
			break;
		case 3:
			TableForLeftUser_3();
			break;
		case 4:
			TableForLeftUser_4();
			break;
		}
	}
	
	/// <summary>
	/// Checks seats 1–4 in order; the first occupied one stops the search whether or not it is
	/// local.
	/// </summary>
	private void TableForLeftUser_0(){
		Debug.Log("isPlayerInTable\t"+Main.Instance.isPlayerInTable.Count);
		for(int p=1;p<5;p++){
			if(!orderToSendMove[p].Equals(string.Empty)){
				if(myTableNo == p){
					wonPlayerNo = myTableNo;
					appwarp.Instance.isCountStarted = false;
					appwarp.Instance.StartCountDownForLeftUser();
				}
				return;
			}
		}
	}
	
	/// <summary>
	/// Checks seats 2, 3, 4 and 0 in order.
	/// </summary>
	private void TableForLeftUser_1(){
		if(!orderToSendMove[2].Equals(string.Empty)){
			if(myTableNo == 2){
				wonPlayerNo = myTableNo;
				appwarp.Instance.isCountStarted = false;
				appwarp.Instance.StartCountDownForLeftUser();
			}
			return;
		}
		if(!orderToSendMove[3].Equals(string.Empty)){
			if(myTableNo == 3){
				wonPlayerNo = myTableNo;
				appwarp.Instance.isCountStarted = false;
				appwarp.Instance.StartCountDownForLeftUser();
			}
			return;
		}
		if(!orderToSendMove[4].Equals(string.Empty)){
			if(myTableNo == 4){
				wonPlayerNo = myTableNo;
				appwarp.Instance.isCountStarted = false;
				appwarp.Instance.StartCountDownForLeftUser();
			}
			return;
		}
		if(!orderToSendMove[0].Equals(string.Empty)){
			if(myTableNo == 0){
				wonPlayerNo = myTableNo;
				appwarp.Instance.isCountStarted = false;
				appwarp.Instance.StartCountDownForLeftUser();
			}
			return;
		}
	}
	
	/// <summary>
	/// Checks seats 3, 4, 0 and 1 in order.
	/// </summary>
	private void TableForLeftUser_2(){
		if(!orderToSendMove[3].Equals(string.Empty)){
			if(myTableNo == 3){
				wonPlayerNo = myTableNo;
				appwarp.Instance.isCountStarted = false;
				appwarp.Instance.StartCountDownForLeftUser();
			}
			return;
		}
		if(!orderToSendMove[4].Equals(string.Empty)){
			if(myTableNo == 4){
				wonPlayerNo = myTableNo;
				appwarp.Instance.isCountStarted = false;
				appwarp.Instance.StartCountDownForLeftUser();
			}
			return;
		}
		if(!orderToSendMove[0].Equals(string.Empty)){
			if(myTableNo == 0){
				wonPlayerNo = myTableNo;
				appwarp.Instance.isCountStarted = false;
				appwarp.Instance.StartCountDownForLeftUser();
			}
			return;
		}
		if(!orderToSendMove[1].Equals(string.Empty)){
			if(myTableNo == 1){
				wonPlayerNo = myTableNo;
				appwarp.Instance.isCountStarted = false;
				appwarp.Instance.StartCountDownForLeftUser();
			}
			return;
		}
	}
	
	/// <summary>
	/// Checks seats 4, 0, 1 and 2 in order.
	/// </summary>
	private void TableForLeftUser_3(){
		if(!orderToSendMove[4].Equals(string.Empty)){
			if(myTableNo == 4){
				wonPlayerNo = myTableNo;
				appwarp.Instance.isCountStarted = false;
				appwarp.Instance.StartCountDownForLeftUser();
			}
			return;
		}
		if(!orderToSendMove[0].Equals(string.Empty)){
			if(myTableNo == 0){
				wonPlayerNo = myTableNo;
				appwarp.Instance.isCountStarted = false;
				appwarp.Instance.StartCountDownForLeftUser();
			}
			return;
		}
		if(!orderToSendMove[1].Equals(string.Empty)){
			if(myTableNo == 1){
				wonPlayerNo = myTableNo;
				appwarp.Instance.isCountStarted = false;
				appwarp.Instance.StartCountDownForLeftUser();
			}
			return;
		}
		if(!orderToSendMove[2].Equals(string.Empty)){
			if(myTableNo == 2){
				wonPlayerNo = myTableNo;
				appwarp.Instance.isCountStarted = false;
				appwarp.Instance.StartCountDownForLeftUser();
			}
			return;
		}
	}
	
	/// <summary>
	/// Checks seats 0, 1, 2 and 3 in order.
	/// </summary>
	private void TableForLeftUser_4(){
		if(!orderToSendMove[0].Equals(string.Empty)){
			if(myTableNo == 0){
				wonPlayerNo = myTableNo;
				appwarp.Instance.isCountStarted = false;
				appwarp.Instance.StartCountDownForLeftUser();
			}
			return;
		}
		if(!orderToSendMove[1].Equals(string.Empty)){
			if(myTableNo == 1){
				wonPlayerNo = myTableNo;
				appwarp.Instance.isCountStarted = false;
				appwarp.Instance.StartCountDownForLeftUser();
			}
			return;
		}
		if(!orderToSendMove[2].Equals(string.Empty)){
			if(myTableNo == 2){
				wonPlayerNo = myTableNo;
				appwarp.Instance.isCountStarted = false;
				appwarp.Instance.StartCountDownForLeftUser();
			}
			return;
		}
		if(!orderToSendMove[3].Equals(string.Empty)){
			if(myTableNo == 3){
				wonPlayerNo = myTableNo;
				appwarp.Instance.isCountStarted = false;
				appwarp.Instance.StartCountDownForLeftUser();
			}
			return;
		}
	}
}
