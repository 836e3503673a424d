/*
 * Handles AppWarp multiplayer callbacks for connection, lobby, room, chat, update and notification
 * events. Most handlers log their result into a newest-first debug string, and several drive game
 * flow through the appwarp, MultiPlayerController and Main singletons. A successful connect joins
 * the lobby and queries rooms. Matched rooms each get a live room info request, and
 * onGetLiveRoomInfoDone counts the answers with roomCount and roomIncrement. A room join
 * subscribes, fetches room info and then asks for each user's info, which onGetLiveUserInfoDone
 * counts against noOfJoinedUser. Chat messages are JSON objects whose keys select game actions.
 */
using System;
using System.Collections.Generic;
using com.shephertz.app42.gaming.multiplayer.client;
using com.shephertz.app42.gaming.multiplayer.client.events;
using com.shephertz.app42.gaming.multiplayer.client.listener;
using com.shephertz.app42.gaming.multiplayer.client.command;
using com.shephertz.app42.gaming.multiplayer.client.message;
using com.shephertz.app42.gaming.multiplayer.client.SimpleJSON;
using UnityEngine;

namespace AssemblyCSharp
{
	public class Listener : ConnectionRequestListener,ChatRequestListener,LobbyRequestListener,NotifyListener,RoomRequestListener,UpdateRequestListener,ZoneRequestListener
	{
		#region 1
		public Listener ()
		{
		}
		/// <summary>
		/// Log prepends each message, so getDebug returns the newest line first.
		/// </summary>
		string debug="";
		public void onInitUDPDone(byte result){}
		public void onUserPaused(String a,bool b,String c){}
		public void onUserResumed(String a,bool b,String c){}
		/// <summary>
		/// Set to 1 only after a successful room join; sendMsg sends chat only in that state.
		/// </summary>
		int state;
		public void onGameStopped(String a,String b){}
		void Log(string msg)
		{
			debug = msg+"\n"+debug;
		}
		public string getDebug()
		{
			return debug;
		}
		/// <summary>
		/// Counts live user info responses since onGetLiveRoomInfoDone last reset it; reaching
		/// appwarp.noOfJoinedUser means every joined user's info has arrived.
		/// </summary>
		int countUser =0;
		public void onConnectDone(ConnectEvent eventObj)
		{
			Debug.Log("connect\t"+eventObj.getResult());
			// Only a successful connect joins the lobby and requests rooms, but the loading popup
			// below is hidden whatever the result.
			if(eventObj.getResult() == WarpResponseResultCode.SUCCESS)
			{
				WarpClient.GetInstance().JoinLobby();
				appwarp.Instance.GetRoomWthProperty();
			}
			Log("onConnectDone : "+eventObj.getResult());
			MultiPlayerController.Instance.popUpLoading.SetActive(false);
		}
		public void onLog(string message)
		{
			Log(message);
		}
		public void onDisconnectDone(ConnectEvent eventObj)
		{
			Log("onDisconnectDone : "+eventObj.getResult());
		}
		
		public void onJoinLobbyDone(LobbyEvent eventObj)
		{
			Log("onJoinLobbyDone : "+eventObj.getResult());
		}
		
		public void onLeaveLobbyDone(LobbyEvent eventObj)
		{
			Log("onLeaveLobbyDone : "+eventObj.getResult());
		}
		
		public void onSubscribeLobbyDone(LobbyEvent eventObj)
		{
			Log("onSubscribeLobbyDone : "+eventObj.getResult());
			
			if(eventObj.getResult() == 0)
			{}
		}
		
		public void onUnSubscribeLobbyDone(LobbyEvent eventObj)
		{
			Log("onUnSubscribeLobbyDone : "+eventObj.getResult());
			
		}
		
		public void onGetLiveLobbyInfoDone(LiveRoomInfoEvent eventObj)
		{
			Log("onGetLiveLobbyInfoDone : "+eventObj.getResult());
		}
		public void onDeleteRoomDone(RoomEvent eventObj)
		{
			Log("onDeleteRoomDone : "+eventObj.getResult());
			
		}
		
		public void onGetAllRoomsDone(AllRoomsEvent eventObj)
		{
			Log("onGetAllRoomsDone : "+eventObj.getResult());
			Log("onGetAllRoomsDone : "+eventObj.getRoomIds().Length);
		}
		
		public void onCreateRoomDone(RoomEvent eventObj)
		{
			Log("onCreateRoomDone : "+eventObj.getResult());
			if(eventObj.getResult() == WarpResponseResultCode.SUCCESS)
			{
				// Joins the room just created and sets the local user's custom data to "0".
				WarpClient.GetInstance().JoinRoom(eventObj.getData().getId());
				WarpClient.GetInstance().SetCustomUserData(appwarp.Instance.username,"0");
			}
			
		}
		public void onGetOnlineUsersDone(AllUsersEvent eventObj)
		{
			Log("onGetOnlineUsersDone : "+eventObj.getResult());
		}
		
		public void onGetLiveUserInfoDone(LiveUserInfoEvent eventObj)
		{   
			// Every response is counted, including the local user's own, so the total can match
			// noOfJoinedUser.
			countUser++;
			// While isJoinSelf is set, one response is skipped and the flag is cleared, so only
			// the next responses are processed.
			if(!MultiPlayerController.Instance.isJoinSelf)
			{
				// In pre-join mode each other user's custom data must be integer text;
				// Dictionary.Add throws if the same name arrives twice. With noOfJoinedUser 3, the
				// third counted response calls AssignPlayerInJoinMode.
				if(MultiPlayerController.Instance.isPreJoin && !eventObj.getName().Equals(appwarp.Instance.username))
				{
					MultiPlayerController.Instance.dictionaryPlayerTable.Add(eventObj.getName(),int.Parse(eventObj.getCustomData()));
					if(appwarp.Instance.noOfJoinedUser==countUser)
					{
						MultiPlayerController.Instance.AssignPlayerInJoinMode();
					}
				}
				else if(!eventObj.getName().Equals(appwarp.Instance.username) && appwarp.Instance.noOfJoinedUser == countUser)
				{
					MultiPlayerController.Instance.AssignSingleAvtar(int.Parse(eventObj.getCustomData()),false,eventObj.getName());
				}
			}
			else
			{
				MultiPlayerController.Instance.isJoinSelf = false;
			}
			
			
			Log("onGetLiveUserInfoDone : "+eventObj.getResult());
		}
		public void onSetCustomUserDataDone(LiveUserInfoEvent eventObj)
		{
			Log("onSetCustomUserDataDone : "+eventObj.getResult());
		}
		
		/// <summary>
		/// isCalledForEmptyUser marks a counted batch of live room info requests; roomCount is the
		/// number expected and roomIncrement the number received so far.
		/// </summary>
		bool isCalledForEmptyUser=false;
		int roomCount=0;
		int roomIncrement=0;
		/// <summary>
		/// Counts responses while static tables are listed; compared with the StaticRoomIds count.
		/// </summary>
		int staticRoomCount = 0;
		public void onGetMatchedRoomsDone(MatchedRoomsEvent eventObj)
		{
			if(eventObj.getResult() ==WarpResponseResultCode.SUCCESS)
			{
				// Each successful result resets the batch counters and roomList before new
				// requests go out.
				roomCount =0;
				roomIncrement =0;
				Log("GetMatchedRooms");
				appwarp.Instance.roomList.Clear();
				if(eventObj.getRoomsData().Length > 0)
				{
					roomCount = eventObj.getRoomsData().Length;
					isCalledForEmptyUser = true;
					// Sends one GetLiveRoomInfo per matched room; with 3 rooms roomCount is 3, and
					// the third answer clears isCalledForEmptyUser.
					foreach(RoomData rd in eventObj.getRoomsData())
					{
					Log("GetMatchedRooms \t"+rd.getId());
						WarpClient.GetInstance().GetLiveRoomInfo(rd.getId());
					}
				}
				else
				{
					// With no matched rooms, a pending play-now request joins a random room at
					// once and clears the flag, so this happens once.
					if(MultiPlayerController.Instance.isCalledForPlayNow)
					{
						MultiPlayerController.Instance.isCalledForPlayNow = false;
						appwarp.Instance.JoinRandomRoom();
					}
				}
			}
		}
		public void onSubscribeRoomDone(RoomEvent eventObj)
		{
			if(eventObj.getResult() == WarpResponseResultCode.SUCCESS)
			{
			   // Fetching room info after subscribing starts the per-user info requests in
			   // onGetLiveRoomInfoDone.
			   appwarp.Instance.GetLiveRoomInfo(eventObj.getData().getId());
			}
			Log("onSubscribeRoomDone : "+eventObj.getResult());
		}
		
		public void onUnSubscribeRoomDone(RoomEvent eventObj)
		{
			Log("onUnSubscribeRoomDone : "+eventObj.getResult());
			
			appwarp.Instance.lableWaitIndicator.text = string.Empty;
			appwarp.Instance.spriteWaiting.SetActive(false);

		}
		
		public void onJoinRoomDone(RoomEvent eventObj)
		{
			 if(eventObj.getResult() == 4)
				{}
			if(eventObj.getResult() == WarpResponseResultCode.SUCCESS)
			{
				// A stored IsPrivateTable value of 1 closes the other screens and the create-table
				// popup and shows the game screen.
				if(PlayerPrefs.GetInt("IsPrivateTable")==1)
				{
					MultiPlayerController.Instance.popUpLoading.SetActive(false);
					MultiPlayerController.Instance.scrollInvitation.SetActive(false);
					MultiPlayerController.Instance.helpScreen.SetActive(false);
					MultiPlayerController.Instance.optionScreen.SetActive(false);
					MultiPlayerController.Instance.gamePlayScreen.SetActive(true);
					GUIManager.Instance.ScaleDownPopUp(MultiPlayerController.Instance.popUpCreatTable);
				}
				// roomIdForInvite is the room later refreshed when a GetLiveRoomInfo chat key
				// arrives.
				state = 1;
				appwarp.Instance.roomIdForInvite = eventObj.getData().getId();
				WarpClient.GetInstance().SubscribeRoom(eventObj.getData().getId());
				appwarp.Instance.OnSetCustomData();
			}
			Log("onJoinRoomDone : "+eventObj.getResult());
		}
		public void onLockPropertiesDone(byte result)
		{
			Log("onLockPropertiesDone : "+result);
			
		}
		
		public void onUnlockPropertiesDone(byte result)
		{
			Log("onUnlockPropertiesDone : "+result);
		}
		
		public void onLeaveRoomDone(RoomEvent eventObj)
		{
			Log("onLeaveRoomDone : "+eventObj.getResult());
			appwarp.Instance.GetRoomWthProperty();
			appwarp.Instance.lableWaitIndicator.text = string.Empty;
			appwarp.Instance.spriteWaiting.SetActive(false);
		}
		
		/// <summary>
		/// Four cases are handled: static table listing, a counted batch from matched rooms or a
		/// departed user, a normal in-room refresh, and a next-round refresh.
		/// </summary>
		public void onGetLiveRoomInfoDone(LiveRoomInfoEvent eventObj)
		{
			Log("onGetLiveRoomInfoDone : "+eventObj.getResult());
			
			if(eventObj.getResult()==0)
			{
				
				if(MultiPlayerController.Instance.isCalledForStaticTable)
				{
					// Appends name, id, BootAmount, MaxBet and user count to parallel lists, so
					// one index refers to the same room in all of them. The room must carry
					// BootAmount and MaxBet as integer text or int.Parse throws.
					staticRoomCount++;
					Dictionary<String,System.Object> properties = new Dictionary<string, System.Object>();
					properties = eventObj.getProperties();
					
					MultiPlayerController.Instance.roomName.Add(eventObj.getData().getName());
					MultiPlayerController.Instance.roomIdsForStatic.Add(eventObj.getData().getId());
					MultiPlayerController.Instance.bootAmount.Add(int.Parse(properties["BootAmount"].ToString()));
					MultiPlayerController.Instance.maxBet.Add(int.Parse(properties["MaxBet"].ToString()));
					if(eventObj.getJoinedUsers()==null)
					{MultiPlayerController.Instance.roomLenth.Add(0);}
					else
					{MultiPlayerController.Instance.roomLenth.Add(eventObj.getJoinedUsers().Length);}
					
					// Once every static room has answered, the counter resets and PlayOnTable
					// runs.
					if(staticRoomCount==RoomIDList.Instance.StaticRoomIds.Count)
					{
						staticRoomCount=0;
						MultiPlayerController.Instance.isCalledForStaticTable = false;
						MultiPlayerController.Instance.PlayOnTable();
					}
				}
				else
				{
					// Resets the user counter so the GetLiveUserInfo answers requested below are
					// counted from zero.
					countUser =0;
					List<string> joinedUser = new List<string>();
					// With no joined users, inGameUserList and noOfJoinedUser keep their previous
					// values.
					if(eventObj.getJoinedUsers()!=null)
					{
						joinedUser = new List<string>(eventObj.getJoinedUsers());
						
						MultiPlayerController.Instance.inGameUserList.Clear();
						appwarp.Instance.noOfJoinedUser = eventObj.getJoinedUsers().Length;
						MultiPlayerController.Instance.inGameUserList = joinedUser;
					}
					
					if(isCalledForEmptyUser)
					{
						// With roomCount 2, the first answer makes roomIncrement 1 and the second
						// makes it 2, clearing the flag. The play-now random join fires on that
						// last answer, whether or not the last room is empty.
						roomIncrement ++;
						if(roomCount==roomIncrement)
						{
							isCalledForEmptyUser=false;
						}
						if(eventObj.getJoinedUsers()==null)
						{
							// Rooms with no joined users are deleted and never added to roomList.
							WarpClient.GetInstance().DeleteRoom(eventObj.getData().getId());
							if(roomCount==roomIncrement && MultiPlayerController.Instance.isCalledForPlayNow)
							{
								appwarp.Instance.JoinRandomRoom();
								MultiPlayerController.Instance.isCalledForPlayNow = false;
							}
						}
						else
						{
							appwarp.Instance.roomList.Add(eventObj.getData().getId());
							if(roomCount == roomIncrement && MultiPlayerController.Instance.isCalledForPlayNow)
							{
								appwarp.Instance.JoinRandomRoom();
								MultiPlayerController.Instance.isCalledForPlayNow = false;
							}
							// Sets TableState to Full for exactly 5 users and to Empty for 1 to 4.
							if(eventObj.getJoinedUsers().Length==5)
							{
								List<string> properties = new List<string>();
								properties.Add("TableState");
								Dictionary<string,System.Object> properties2 = new Dictionary<string, System.Object>();
								properties2.Add("TableState","Full");
								WarpClient.GetInstance().UpdateRoomProperties(eventObj.getData().getId(),properties2,properties);
							}
							else if(eventObj.getJoinedUsers().Length<5 &&eventObj.getJoinedUsers().Length> 0)
							{
								List<string> properties = new List<string>();
								properties.Add("TableState");
								Dictionary<string,System.Object> properties2 = new Dictionary<string, System.Object>();
								properties2.Add("TableState","Empty");
								WarpClient.GetInstance().UpdateRoomProperties(eventObj.getData().getId(),properties2,properties);
							}
						}
					}
					else
					{
						// A normal refresh with no joined users goes straight to
						// AssignPlayerInJoinMode.
						if(!appwarp.Instance.isCalledForNextRound)
						{
							if(eventObj.getJoinedUsers()==null)
							{
								
								List<string> properties = new List<string>();
								properties.Add("TableState");
								Dictionary<string,System.Object> properties2 = new Dictionary<string, System.Object>();
								properties2.Add("TableState","Full");
								MultiPlayerController.Instance.AssignPlayerInJoinMode();
							}
							else
							{
								if(eventObj.getJoinedUsers().Length==5)
								{
									List<string> properties = new List<string>();
									properties.Add("TableState");
									Dictionary<string,System.Object> properties2 = new Dictionary<string, System.Object>();
									properties2.Add("TableState","Full");
								}
								if(eventObj.getJoinedUsers().Length<5 &&eventObj.getJoinedUsers().Length> 0)
								{
									List<string> properties = new List<string>();
									properties.Add("TableState");
									Dictionary<string,System.Object> properties2 = new Dictionary<string, System.Object>();
									properties2.Add("TableState","Empty");
								}
								
								// Clears the player table before requesting info for each joined
								// user; onGetLiveUserInfoDone refills it and compares against the
								// noOfJoinedUser set above.
								MultiPlayerController.Instance.dictionaryPlayerTable.Clear();
								foreach(string element in eventObj.getJoinedUsers())
								{
									WarpClient.GetInstance().GetLiveUserInfo(element);
								}
								
								
								// With exactly two users, only the client whose name is first in
								// the list restarts the countdown, so one client drives it.
								if(eventObj.getJoinedUsers().Length==2)
								{	
									if(joinedUser[0].Equals(appwarp.Instance.username))
									{
										appwarp.Instance.isCountStarted = false;
										appwarp.Instance.StartCountDown2();
									}
								}
								
								
							}
						}
						else
						{
							// The next-round flag set by a GetLiveRoomInfo chat message is
							// consumed here once; the player list refreshes only if more than one
							// user remains.
							appwarp.Instance.isCalledForNextRound = false;
							if(eventObj.getJoinedUsers().Length> 1)
							{
								MultiPlayerController.Instance.PlayerListOfJoinedTable();
							}
						} 
					}
				}
			}
		}
		
		public void onSetCustomRoomDataDone(LiveRoomInfoEvent eventObj)
		{
			Log("onSetCustomRoomDataDone : "+eventObj.getResult());
		}
		
		public void onUpdatePropertyDone(LiveRoomInfoEvent eventObj)
		{
			// A result of 0 is treated as success.
			if(eventObj.getResult()==0)
			{
				Log("UpdateProperty event received with success status");
			}
			else
			{
				Log("Update Propert event received with fail status. Status is :"+eventObj.getResult().ToString());
			}
		}
		#endregion
		
		#region 2
		
		public void onSendChatDone(byte result)
		{
			Log("onSendChatDone result : "+result);
		}
		
		public void onSendPrivateChatDone(byte result)
		{
			Log("onSendPrivateChatDone : "+result);
		}
		#endregion
		
		// 3
		public void onSendUpdateDone(byte result)
		{
			Debug.Log("sam...");
		}
		
		// 4
		
		public void onRoomCreated(RoomData eventObj)
		{
			Log("onRoomCreated");
		}
		
		public void onRoomDestroyed(RoomData eventObj)
		{
			Log("onRoomDestroyed");
		}
		
		/// <summary>
		/// The local user's own departure is ignored here.
		/// </summary>
		public void onUserLeftRoom(RoomData eventObj,string username)
		{
			Log("onUserLeftRoom : "+username);
			if(username.Equals(appwarp.Instance.username))
			{
			}
			else
			{
				// A departure by someone else sets up a batch of one, so the following room info
				// answer takes the counted branch. That branch deletes the room if it is now
				// empty, or else records it and updates TableState.
				roomCount = 1;
				roomIncrement =0;
				isCalledForEmptyUser = true;
				Main.Instance.LeftUser(username);
				
				WarpClient.GetInstance().GetLiveRoomInfo(eventObj.getId());
			}
		}
		
		public void onUserJoinedRoom(RoomData eventObj,string username)
		{
			Log("onUserJoinedRoom : "+username);
			// Refreshes room info through appwarp for both the local user and others.
			appwarp.Instance.GetLiveRoomInfoAfterTime(eventObj.getId());
			// When someone else joins, this client broadcasts its totals. Every client receiving
			// the chat, not only the newcomer, then runs SetTotalAmountForNewPlayer.
			if(!appwarp.Instance.username.Equals(username))
			{
				JSONClass sendJsonObj = new JSONClass();
				
				sendJsonObj["TotalAmountInGame"] = string.Empty+Main.Instance.totalAmountInGame;
				sendJsonObj["WonPlayerForNewUser"] = string.Empty + MultiPlayerController.Instance.wonPlayerNo;
				
				WarpClient.GetInstance().SendChat(sendJsonObj.ToString());
			}
		}
		public void onUserLeftLobby(LobbyData eventObj,string username)
		{
			Log("onUserLeftLobby : "+username);
		}
		public void onUserJoinedLobby(LobbyData eventObj,string username)
		{ 
			Log("onUserJoinedLobby : "+username);
		}
		public void onUserChangeRoomProperty(RoomData roomData,string sender,Dictionary<string,System.Object> properties,Dictionary<string,string> lockedPropertiesTable)
		{
			Log("onUserChangeRoomProperty : "+sender);
		}
		public void onPrivateChatReceived(string sender,string message)
		{
			Log("onPrivateChatReceived : "+sender);
		}
		public void onMoveCompleted(MoveEvent move)
		{
			Log ("onMoveCompleted by : " + move.getSender());
		}
		public void onGameStarted(string sender,string roomId, string nextTurn)
		{
			Log("gameStarted : " +sender);
			// The first start hands the turn to TurnManager with the sender. On later starts only
			// the client named in nextMoveToStart sends an empty move.
			if(!appwarp.Instance.isGameStartedFirstTime)
			{
				MultiPlayerController.Instance.TurnManager(null,sender,null);
				appwarp.Instance.isGameStartedFirstTime = true;
			}
			else
			{
				if(MultiPlayerController.Instance.nextMoveToStart.Equals(appwarp.Instance.username))
				{
					WarpClient.GetInstance().sendMove(string.Empty);
				}
			}
			
		}
		public void onStopGameDone(byte result){Log("onStopGameDone : "+result.ToString());}
		
		public void onChatReceived(ChatEvent eventObj)
		{
			Log(eventObj.getSender()+" sended " +eventObj.getMessage());
			
			// Each key is checked on its own, so one message can trigger several actions in the
			// order of these checks. Many branches skip the sender's own echo.
			JSONNode e = JSON.Parse(eventObj.getMessage());
			
			if(e["WaitTimer"]!=null)
			{
				appwarp.Instance.spriteWaiting.SetActive(true);
				// The wait text is shown on every client, but waitTime is copied only on clients
				// other than the sender.
				appwarp.Instance.lableWaitIndicator.text = "New Round will Start In "+(string)e["WaitTimer"]+" Seconds";
				if(!eventObj.getSender().Equals(appwarp.Instance.username))
				{
					appwarp.Instance.waitTime = e["WaitTimer"].AsInt;
				}
			}
			
			if(e["StartFirstTime"]!=null)
			{
				{
					MultiPlayerController.Instance.TurnManager(string.Empty,eventObj.getSender(),string.Empty);
				}
			}
			
			// Other clients take the cards. The sender, on seeing its own echo, broadcasts
			// StartCardDistribution, so distribution then starts on all clients, the sender
			// included.
			if(e["Cards"]!=null)
			{
				if(!eventObj.getSender().Equals(appwarp.Instance.username))
				{
					Main.Instance.SetCardsForPlayer((string)e["Cards"]);
				}
				else
				{
					JSONClass sendJsonObj = new JSONClass();
					
					sendJsonObj["StartCardDistribution"] = string.Empty+1;
					
					WarpClient.GetInstance().SendChat(sendJsonObj.ToString());
				}
			}
			
			if(e["StartCardDistribution"]!=null)
			{
				Main.Instance.StartCardDistribution();
			}
			
			if(e["NextMove"]!=null)
			{
				{
					// The sender's own NextMove echo resets for a departed player instead of
					// advancing the turn when isResetForLeftUser is set.
					if(eventObj.getSender().Equals(appwarp.Instance.username) && Main.Instance.isResetForLeftUser)
					{
						Main.Instance.ResetForLeftPlayer2();
					}
					else
					{
					MultiPlayerController.Instance.TurnManager(eventObj.getSender(),(string)e["NextMove"],string.Empty);
					}
				}
			} 
			// Marks the next round and refreshes roomIdForInvite. The answer takes the next-round
			// branch unless a counted batch is in progress. Others also copy
			// WinnerPlaerNoForNewRound from the same message.
			if(e["GetLiveRoomInfo"]!=null)
			{
				appwarp.Instance.isCalledForNextRound = true;
				WarpClient.GetInstance().GetLiveRoomInfo(appwarp.Instance.roomIdForInvite);
				if(!eventObj.getSender().Equals(appwarp.Instance.username))
				{
					MultiPlayerController.Instance.wonPlayerNo = e["WinnerPlaerNoForNewRound"].AsInt;
				}
			}
			
			// Other clients apply the pack for the given player number, while the sender continues
			// with SendMove.
			if(e["Pack"]!=null)
			{
				{
					if(!eventObj.getSender().Equals(appwarp.Instance.username))
					{
						MultiPlayerController.Instance.PackForPlayer(e["Pack"].AsInt);
					}
					else
					{
						Debug.Log("Else Pack Called.......................");
						Main.Instance.SendMove();
					}
				}
			}
			
			if(e["CardSeen"]!=null)
			{
				{
					if(!eventObj.getSender().Equals(appwarp.Instance.username))
					{
						MultiPlayerController.Instance.CardSeenForPlayer(e["CardSeen"].AsInt);
					}
				}
			}
			if(e["WinnerNo"]!=null)
			{
				{
					Main.Instance.BtnPlayForMulti(e["WinnerNo"].AsInt);
				}
			}
			
			if(e["SideShow"]!=null)
			{
				if(!eventObj.getSender().Equals(appwarp.Instance.username))
				{
					Debug.Log("sideShow");
					MultiPlayerController.Instance.SideShowForPlayer(e["SideShow"].AsInt);
				}
			}
			
			if(e["WinnerNoForSideShow"]!=null)
			{
				{
					Main.Instance.WinnerAndLosserForSlideShow(e["WinnerNoForSideShow"].AsInt,e["LosserNoForSideShow"].AsInt);
				}
			}
			// The message must also carry LableNo, BlindAmount, ChallAmount and TotalAmount; only
			// clients other than the sender apply them.
			if(e["AmountToUpdate"]!=null)
			{
				{
					if(!eventObj.getSender().Equals(appwarp.Instance.username))
					{
						Main.Instance.LableMove(e["LableNo"].AsInt,e["AmountToUpdate"].AsInt);
						AmountCalculation.Instance.UpdateAmount(e["BlindAmount"].AsInt,e["ChallAmount"].AsInt,e["TotalAmount"].AsInt);
					}
				}
			}
			
			// Both card keys are expected together; each is displayed in turn.
			if(e["DisplayCarsForShow1"]!=null)
			{
				{
					Main.Instance.DisplayCardToShow(e["DisplayCarsForShow1"].AsInt);
					Main.Instance.DisplayCardToShow(e["DisplayCarsForShow2"].AsInt);
				}
			}
			
			if(e["TipsAmount"]!=null)
			{
				GUIManager.Instance.UpdateTips(e["TipsAmount"].AsInt,e["LableNo"].AsInt);
			}
			
			if(e["TotalAmountInGame"]!=null)
			{
				Main.Instance.SetTotalAmountForNewPlayer(e["TotalAmountInGame"].AsInt,e["WonPlayerForNewUser"].AsInt);
			}
			
			if(e["ChatMessage"]!=null)
			{
				Main.Instance.DisplayChatMsg((string)e["ChatMessage"],e["SenderNo"].AsInt);
			}
			
		}
		
		public void onUpdatePeersReceived(UpdateEvent eventObj)
		{
			Log("onUpdatePeersReceived");
		}
		
		/// <summary>
		/// This overload, without the locked-properties table, logs the room id, the sender and
		/// every property key and value.
		/// </summary>
		public void onUserChangeRoomProperty(RoomData roomData,string sender,Dictionary<string,System.Object> properties)
		{
			Log("Notification for User Changed Room Propert received");
			Log (roomData.getId());
			Log(sender);
			foreach(KeyValuePair<string,System.Object> entry in properties)
			{
				Log("KEY:" +entry.Key);
				Log ("VALUE:"+entry.Value.ToString());
			}
			
		}
		/// <summary>
		/// Sends chat only after a successful room join has set state to 1.
		/// </summary>
		public void sendMsg(string msg)
		{if(state ==1){WarpClient.GetInstance().SendChat(msg);}}
		
	}
}
