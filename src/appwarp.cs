/*
 * Wraps the AppWarp multiplayer client for a five-seat card table. It initializes the client once,
 * sends every server callback to one Listener, and turns game actions into small JSON chat
 * messages broadcast to the room. Lobby methods connect the user, create or look up rooms tagged
 * with mode, state and level properties, and join a random room from roomList. A countdown driven
 * by InvokeRepeating ticks once a second and broadcasts the remaining wait. SendMove picks the
 * next occupied seat, in order after the current one, whose amount label no longer resolves by its
 * scene path, and announces that label's name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using com.shephertz.app42.gaming.multiplayer.client;
using com.shephertz.app42.gaming.multiplayer.client.events;
using com.shephertz.app42.gaming.multiplayer.client.SimpleJSON;

public class appwarp : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the instance awakened most recently wins; other scripts reach the client
	/// wrapper through it.
	/// </summary>
	public static appwarp Instance;
	static string apiKey = "YOUR_APPWARP_API_KEY";
	static string secretKey = "YOUR_APPWARP_SECRET_KEY";
	/// <summary>
	/// One Listener object is registered for all seven callback kinds in Awake, so every server
	/// response and notification goes through it.
	/// </summary>
	Listener listen = new Listener();
	/// <summary>
	/// Built by ConnectUser and also used as both room name and owner when this client creates a
	/// room.
	/// </summary>
	public string username = string.Empty;
	public string roomOwner = string.Empty;
	/// <summary>
	/// Index i holds the label found at "Tables/i/lblAmount", filled once in Awake; SendMove reads
	/// object names from here even after that path stops resolving.
	/// </summary>
	private List<UILabel> lblAmountT = new List<UILabel>();
	public float m_fVelocityY;
	public string roomIdForInvite;
	public string subscribedRoomID;
	/// <summary>
	/// Seconds left in the round countdown; StartCountDown decrements it once per tick.
	/// </summary>
	public int waitTime;
	public int noOfJoinedUser;
	public List<string> roomList = new List<string>();
	public UILabel lableWaitIndicator;
	public GameObject spriteWaiting;
	public bool isGameStartedFirstTime;
	public bool isCalledForNextRound;
	/// <summary>
	/// Guards both countdown starters so a second call cannot stack another InvokeRepeating; only
	/// ever set to true in this class.
	/// </summary>
	public bool isCountStarted;
	/// <summary>
	/// Five entries, one per seat index 0 to 4, rebuilt by each SendMove call; an empty string
	/// means that seat cannot receive the move.
	/// </summary>
	private List<string> orderToSendMove = new List<string>();
	
	void Awake()
	{
		Instance = this;
		WarpClient.initialize(apiKey, secretKey);
		WarpClient.GetInstance().AddConnectionRequestListener(listen);
		WarpClient.GetInstance().AddChatRequestListener(listen);
		WarpClient.GetInstance().AddLobbyRequestListener(listen);
		WarpClient.GetInstance().AddNotificationListener(listen);
		WarpClient.GetInstance().AddRoomRequestListener(listen);
		WarpClient.GetInstance().AddUpdateRequestListener(listen);
		WarpClient.GetInstance().AddZoneRequestListener(listen);

		// GameObject.Find only returns active objects, so all five label paths must be active when
		// Awake runs; a missing one throws on GetComponent.
		for(int i = 0; i < 5; i++)
		{
			lblAmountT.Add(GameObject.Find("Tables/" + i + "/lblAmount").GetComponent<UILabel>());
			orderToSendMove.Add(string.Empty);
		}
		// Stays hidden until a non-final countdown tick shows it.
		spriteWaiting.SetActive(false);
	}

	public void ConnectUser(string name, string id)
	{
		// Names longer than seven characters are cut to their first six, so "abcdefgh" becomes
		// "abcdef", while a seven-letter name is kept whole.
		if(name.Length > 7)
		{
			name = name.Substring(0,6);
		}
		// For example "abcdef" with id "42" gives "abcdef@42".
		username = name + "@" + id;
		Debug.Log("connect" + "\t" + username);
		WarpClient.GetInstance().Connect(username);
	}

	public void Disconnect()
	{
		WarpClient.GetInstance().Disconnect();             //Call this whenever u want to disconnect
	}

	public void CreateTurnBasedRoom()
	{
		Dictionary<string, object> properties = new Dictionary<string, object>(); 
		properties.Add("TableMode", "Private");
		properties.Add("TableState", "Empty");
		properties.Add("TableLavle", string.Empty + AmountCalculation.Instance.playerLavleNoForCreateTable);
		// Room name and owner are both the username, with at most 5 users, matching the five seats
		// indexed in Awake.
		WarpClient.GetInstance().CreateRoom(username, username, 5, properties); //Call this function when u want to create new room
	}

	public void GetRoomWthProperty()
	{
		Debug.Log("room property");
		Dictionary<string, object> properties = new Dictionary<string, object>();
		properties.Add("TableMode", "Public");
		properties.Add("TableState", "Empty");
		properties.Add("TableLavle", string.Empty + AmountCalculation.Instance.playerLavleNo);
		// Looks up rooms whose properties equal this public, empty, level-tagged set; results come
		// back through the registered listener, not as a return value.
		WarpClient.GetInstance().GetRoomWithProperties(properties);
	}

	public void JoinRandomRoom()
	{
		Debug.Log("Room Count\t" + roomList.Count);
		// roomList is read as it stands; with no known rooms this client creates a public room
		// itself and takes seat 0.
		if(roomList.Count > 0)
		{
			// Random.Range with int bounds excludes the upper bound, so any index from 0 to
			// Count-1 can be chosen.
			string roomID = roomList[UnityEngine.Random.Range(0,roomList.Count)];
			MultiPlayerController.Instance.roomIdToJoin = roomID;
			MultiPlayerController.Instance.isJoinSelf = false;
			MultiPlayerController.Instance.isPreJoin = true;
			// No join happens here; the flags above record the chosen room and mark a pre-join,
			// and only live room info is requested.
			GetLiveRoomInfo(roomID);
		}
		else
		{
			MultiPlayerController.Instance.joinedTableNo = string.Empty + 0;
			PlayerPrefs.SetInt("IsPrivateTable",1);
			// Shows this player's picture, first name and saved chip count in seat 0 before the
			// room exists.
			MultiPlayerController.Instance.AssignPlayer(0,FBHandler.Instance.fbUserPic,FBHandler.Instance.fbUserFirstName,PlayerPrefs.GetInt("PlayerChipes").ToString());
			Dictionary<string, object> properties = new Dictionary<string, object>(); 
			properties.Add("TableMode", "Public");
			properties.Add("TableState", "Empty");
			properties.Add("TableLavle", string.Empty + AmountCalculation.Instance.playerLavleNo);
			WarpClient.GetInstance().CreateRoom(username, username, 5, properties);
		}
	}

	void FixedUpdate()
	{
			// function is called to process the incoming messages from the Warp server on the client side.
			WarpClient.GetInstance().Update();
	}

	public void OnSetCustomData()
	{
		// Stores the joined table number on the server as this user's custom data, so
		// joinedTableNo must be set before calling.
		WarpClient.GetInstance().SetCustomUserData(username, MultiPlayerController.Instance.joinedTableNo);
	}

	public void GetLiveRoomInfo(string roomID)
	{
		WarpClient.GetInstance().GetLiveRoomInfo(roomID);
	}
	
	public void GetLiveRoomInfoAfterTime(string roomID)
	{
		// Waits two seconds, then requests the same live room info as GetLiveRoomInfo.
		StartCoroutine(GetLiveRoomInfoWait(roomID));
	}

	IEnumerator GetLiveRoomInfoWait(string roomID)
	{
		Debug.LogError("StartCouroutin");
		yield return new WaitForSeconds(2f);
		WarpClient.GetInstance().GetLiveRoomInfo(roomID);
	}

	public void JoinRoom(string id)
	{
		WarpClient.GetInstance().JoinRoom(id);
	}

	public void UnsubscribeRoom()
	{
		// Both room exits use roomIdForInvite, not subscribedRoomID, so it must hold the current
		// room.
		WarpClient.GetInstance().UnsubscribeRoom(roomIdForInvite);
	}

	public void LeftRoom()
	{
		WarpClient.GetInstance().LeaveRoom(roomIdForInvite);
	}

	public void SubscribeRoom(string roomID)
	{
		WarpClient.GetInstance().SubscribeRoom(roomID);
	}

	public void GetLiveRoomInfoForAll()
	{
		JSONClass msg1 = new JSONClass();
		// Each message kind is told apart by its key; the value here is only a marker.
		msg1["GetLiveRoomInfo"] = "1";
		
		WarpClient.GetInstance().SendChat(msg1.ToString());
	}

	public void StartCountDown()
	{
		// Called once a second through InvokeRepeating; starting from StartCountDown2's 10, the
		// ticks at 0 to 8 seconds broadcast 9 down to 1, and the tick at 9 seconds reaches 0 and
		// sends the final message.
		waitTime--;
		if(waitTime <= 0)
		{
			JSONClass msg1 = new JSONClass();
			msg1["GetLiveRoomInfo"] = "1";
			// The final message asks every client for live room info and carries the winning
			// player number for the new round.
			msg1["WinnerPlaerNoForNewRound"] = string.Empty + MultiPlayerController.Instance.wonPlayerNo;
			WarpClient.GetInstance().SendChat(msg1.ToString());
			// The name string must match the method for both CancelInvoke and InvokeRepeating;
			// renaming the method breaks the countdown.
			CancelInvoke("StartCountDown");
		}
		else
		{
			JSONClass msg2 = new JSONClass();
			msg2["WaitTimer"] = string.Empty + waitTime;
			WarpClient.GetInstance().SendChat(msg2.ToString());
			lableWaitIndicator.gameObject.SetActive(true);
			spriteWaiting.SetActive(true);
		}
	}

	public void StartCountDown2()
	{
		if(!isCountStarted)
		{
			// Restarts from 10 each time this path starts a countdown, unlike
			// StartCountDownForLeftUser.
			waitTime = 10;
			InvokeRepeating("StartCountDown",0,1);
			isCountStarted = true;
		}
	}

	public void StartCountDownForLeftUser()
	{
		Debug.Log("Won\t" + MultiPlayerController.Instance.wonPlayerNo + "\tTable\t" + MultiPlayerController.Instance.myTableNo);
		if(!isCountStarted)
		{
			// waitTime is not reset, so the countdown continues from its current value; at 1 or
			// less the first tick sends the final message at once.
			InvokeRepeating("StartCountDown",0,1);
			isCountStarted = true;
		}
	}

	public void StartFirstTime()
	{
		JSONClass msg1 = new JSONClass();
		msg1["StartFirstTime"] = "StartFirstTime";
		WarpClient.GetInstance().SendChat(msg1.ToString());
	}

	public void SendChat(string msg, int senderNo)
	{
		JSONClass ChatMessage = new JSONClass();
		// Values are sent as strings through concatenation with string.Empty, as in every message
		// here.
		ChatMessage["ChatMessage"] = string.Empty + msg;
		ChatMessage["SenderNo"] = string.Empty + senderNo;
		WarpClient.GetInstance().SendChat(ChatMessage.ToString());
	}

	public void SendWinnerPlayerNo(int winner)
	{
		JSONClass playerNoForLeftUser = new JSONClass();
		playerNoForLeftUser["WonPlayerNoForLeftUser"] = string.Empty + winner;
		WarpClient.GetInstance().SendChat(playerNoForLeftUser.ToString());
	}

	public void StopGame()
	{
		WarpClient.GetInstance().stopGame();
	}

	public void DisplayWinner(int winnerNo)
	{
		JSONClass msg = new JSONClass();
		msg["WinnerNo"] = string.Empty + winnerNo;
		WarpClient.GetInstance().SendChat(msg.ToString());
	}

	public void DisplayWinnerForSideShow(int winnerNo, int losserNo)
	{
		JSONClass msg = new JSONClass();
		msg["WinnerNoForSideShow"] = string.Empty + winnerNo;
		msg["LosserNoForSideShow"] = string.Empty + losserNo;
		WarpClient.GetInstance().SendChat(msg.ToString());
	}

	public void SideShow(int playerNo)
	{
		JSONClass msg = new JSONClass();
		msg["SideShow"] = string.Empty + playerNo;
		WarpClient.GetInstance().SendChat(msg.ToString());
	}

	public void SendCardSeen(int playerNo)
	{
		JSONClass msg = new JSONClass();
		msg["CardSeen"] = string.Empty + playerNo;
		WarpClient.GetInstance().SendChat(msg.ToString());
	}

	public void SendPack(int playerNo)
	{
		JSONClass msg = new JSONClass();
		msg["Pack"] = string.Empty + playerNo;
		WarpClient.GetInstance().SendChat(msg.ToString());
	}

	public void SendCard(string cards)
	{
		JSONClass msg = new JSONClass();
		msg["Cards"] = string.Empty + cards;
		WarpClient.GetInstance().SendChat(msg.ToString());
	}

	public void UpdateToAmount(int lblNo,int amount)
	{
		JSONClass msg = new JSONClass();
		msg["LableNo"] = string.Empty + lblNo;
		msg["AmountToUpdate"] = string.Empty + amount;
		msg["BlindAmount"] = string.Empty + AmountCalculation.Instance.blindAmount;
		// ChallAmount is always twice the blind, so a blind of 50 gives 100, sent alongside the
		// table total.
		msg["ChallAmount"] = string.Empty + AmountCalculation.Instance.blindAmount * 2;
		msg["TotalAmount"] = string.Empty + Main.Instance.totalAmountInGame;
		WarpClient.GetInstance().SendChat(msg.ToString());
	}

	public void SendTips(int amount,int lblNo)
	{
		JSONClass msg = new JSONClass();
		msg["TipsAmount"] = string.Empty + amount;
		msg["LableNo"] = string.Empty + lblNo;
		WarpClient.GetInstance().SendChat(msg.ToString());
	}

	public void DisplayCardForShow(int card1,int card2)
	{
		JSONClass msg = new JSONClass();
		msg["DisplayCarsForShow1"] = string.Empty + card1;
		msg["DisplayCarsForShow2"] = string.Empty + card2;
		WarpClient.GetInstance().SendChat(msg.ToString());
	}
	
	public void SendMove(int tableNo)
	{
		// Seat i gets its label's object name only when "Tables/i/lblAmount" no longer resolves to
		// an active object; otherwise its entry stays empty.
		orderToSendMove.Clear();
		for(int i = 0; i < 5; i++)
		{
			if(GameObject.Find("Tables/" + i + "/lblAmount") == null)
			{
				orderToSendMove.Add(lblAmountT[i].gameObject.name);
			}
			else
			{
				orderToSendMove.Add(string.Empty);
			}
		}

		// A tableNo outside 0 to 4 sends nothing.
		if(tableNo == 0)
		{
			Table_0();
		}
		else if(tableNo == 1)
		{
			Table_1();
		}
		else if(tableNo == 2)
		{
			Table_2();
		}
		else if(tableNo == 3)
		{
			Table_3();
		}
		else if(tableNo == 4)
		{
			Table_4();
		}
	}

	/// <summary>
	/// Table index t matches key t+1 in isPlayerInTable and slot t in orderToSendMove; each Table
	/// method walks the other seats in circular order after its own and sends NextMove for the
	/// first occupied seat with a non-empty entry, so at most one message goes out.
	/// </summary>
	private void Table_0()
	{
		// Keys "2" to "5" map to slots 1 to 4; key "1", this table's own seat, is skipped.
		for(int i = 2; i < 6; i++)
		{
			if(Main.Instance.isPlayerInTable[string.Empty + i] && !(orderToSendMove[i - 1].Equals(string.Empty)))
			{
				JSONClass msg = new JSONClass();
				msg["NextMove"] = string.Empty + orderToSendMove[i - 1];
				WarpClient.GetInstance().SendChat(msg.ToString());
				return;
			}
		}
	}

	private void Table_1()
	{
		if(Main.Instance.isPlayerInTable["3"] && !(orderToSendMove[2].Equals(string.Empty)))
		{
			JSONClass msg = new JSONClass();
			msg["NextMove"] = string.Empty + orderToSendMove[2];
			WarpClient.GetInstance().SendChat(msg.ToString());
		}
		else if(Main.Instance.isPlayerInTable["4"] && !(orderToSendMove[3].Equals(string.Empty)))
		{
			JSONClass msg = new JSONClass();
			msg["NextMove"] = string.Empty + orderToSendMove[3];
			WarpClient.GetInstance().SendChat(msg.ToString());
		}
		else if(Main.Instance.isPlayerInTable["5"] && !(orderToSendMove[4].Equals(string.Empty)))
		{
			JSONClass msg = new JSONClass();
			msg["NextMove"] = string.Empty + orderToSendMove[4];
			WarpClient.GetInstance().SendChat(msg.ToString());
		}
		else if(Main.Instance.isPlayerInTable["1"] && !(orderToSendMove[0].Equals(string.Empty)))
		{
			JSONClass msg = new JSONClass();
			msg["NextMove"] = string.Empty + orderToSendMove[0];
			WarpClient.GetInstance().SendChat(msg.ToString());
		}
	}

	private void Table_2()
	{
		// For example, with seat "4" empty and seat "5" occupied and listed, the move goes to the
		// label name in slot 4; if no seat qualifies, nothing is sent.
		if(Main.Instance.isPlayerInTable["4"] && !(orderToSendMove[3].Equals(string.Empty)))
		{
			JSONClass msg = new JSONClass();
			msg["NextMove"] = string.Empty + orderToSendMove[3];
			WarpClient.GetInstance().SendChat(msg.ToString());
		}
		else if(Main.Instance.isPlayerInTable["5"] && !(orderToSendMove[4].Equals(string.Empty)))
		{
			JSONClass msg = new JSONClass();
			msg["NextMove"] = string.Empty + orderToSendMove[4];
			WarpClient.GetInstance().SendChat(msg.ToString());
		}
		else if(Main.Instance.isPlayerInTable["1"] && !(orderToSendMove[0].Equals(string.Empty)))
		{
			JSONClass msg = new JSONClass();
			msg["NextMove"] = string.Empty + orderToSendMove[0];
			WarpClient.GetInstance().SendChat(msg.ToString());
		}
		else if(Main.Instance.isPlayerInTable["2"] && !(orderToSendMove[1].Equals(string.Empty)))
		{
			JSONClass msg = new JSONClass();
			msg["NextMove"] = string.Empty + orderToSendMove[1];
			WarpClient.GetInstance().SendChat(msg.ToString());
		}
	}

	private void Table_3()
	{
		if(Main.Instance.isPlayerInTable["5"] && !(orderToSendMove[4].Equals(string.Empty)))
		{
			JSONClass msg = new JSONClass();
			msg["NextMove"] = string.Empty + orderToSendMove[4];
			WarpClient.GetInstance().SendChat(msg.ToString());
		}
		else if(Main.Instance.isPlayerInTable["1"] && !(orderToSendMove[0].Equals(string.Empty)))
		{
			JSONClass msg = new JSONClass();
			msg["NextMove"] = string.Empty + orderToSendMove[0];
			WarpClient.GetInstance().SendChat(msg.ToString());
		}
		else if(Main.Instance.isPlayerInTable["2"] && !(orderToSendMove[1].Equals(string.Empty)))
		{
			JSONClass msg = new JSONClass();
			msg["NextMove"] = string.Empty + orderToSendMove[1];
			WarpClient.GetInstance().SendChat(msg.ToString());
		}
		else if(Main.Instance.isPlayerInTable["3"] && !(orderToSendMove[2].Equals(string.Empty)))
		{
			JSONClass msg = new JSONClass();
			msg["NextMove"] = string.Empty + orderToSendMove[2];
			WarpClient.GetInstance().SendChat(msg.ToString());
		}
	}

	private void Table_4()
	{
		if(Main.Instance.isPlayerInTable["1"] && !(orderToSendMove[0].Equals(string.Empty)))
		{
			JSONClass msg = new JSONClass();
			msg["NextMove"] = string.Empty + orderToSendMove[0];
			WarpClient.GetInstance().SendChat(msg.ToString());
		}
		else if(Main.Instance.isPlayerInTable["2"] && !(orderToSendMove[1].Equals(string.Empty)))
		{
			JSONClass msg = new JSONClass();
			msg["NextMove"] = string.Empty + orderToSendMove[1];
			WarpClient.GetInstance().SendChat(msg.ToString());
		}
		else if(Main.Instance.isPlayerInTable["3"] && !(orderToSendMove[2].Equals(string.Empty)))
		{
			JSONClass msg = new JSONClass();
			msg["NextMove"] = string.Empty + orderToSendMove[2];
			WarpClient.GetInstance().SendChat(msg.ToString());
		}
		else if(Main.Instance.isPlayerInTable["4"] && !(orderToSendMove[3].Equals(string.Empty)))
		{
			JSONClass msg = new JSONClass();
			msg["NextMove"] = string.Empty + orderToSendMove[3];
			WarpClient.GetInstance().SendChat(msg.ToString());
		}
	}

	void OnGUI()
	{
		// Draws nothing; it only tints later immediate-mode GUI content red.
		GUI.contentColor = Color.red;
	}
	
	void OnApplicationQuit()
	{
		// The leave request goes out before disconnecting, while the connection can still carry
		// it.
		WarpClient.GetInstance().LeaveRoom(roomIdForInvite);
		WarpClient.GetInstance().Disconnect();
	}
}
