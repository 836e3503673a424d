// Stand-in for AppWarp's WarpClient (the multiplayer SDK's client): every request goes over HTTP to the
// stand-in server at http://appwarp.example/ (reached through http_proxy; the protocol is described at
// the top of stubs/Server/AppWarpServer.cs). Requests are sent in the call, in order; the answer is
// queued as the matching event. While connected, a background long poll fetches the notifications
// (joins, leaves, chat, property changes) and queues them too. Update(), which the game calls
// every FixedUpdate, hands everything queued to the listeners in arrival order, on the caller's thread.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Text;
using System.Threading;
using com.shephertz.app42.gaming.multiplayer.client.events;
using com.shephertz.app42.gaming.multiplayer.client.listener;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.shephertz.app42.gaming.multiplayer.client
{
	public static class WarpResponseResultCode
	{
		public const byte SUCCESS = 0;
	}

	public class WarpClient
	{
		const string serverUrl = "http://appwarp.example/";
		// The result of a request that did not reach the server.
		const byte connectionError = 5;

		static WarpClient instance;

		readonly List<ConnectionRequestListener> connectionListeners = new List<ConnectionRequestListener>();
		readonly List<ChatRequestListener> chatListeners = new List<ChatRequestListener>();
		readonly List<LobbyRequestListener> lobbyListeners = new List<LobbyRequestListener>();
		readonly List<NotifyListener> notifyListeners = new List<NotifyListener>();
		readonly List<RoomRequestListener> roomListeners = new List<RoomRequestListener>();
		readonly List<ZoneRequestListener> zoneListeners = new List<ZoneRequestListener>();
		readonly Queue<Action> received = new Queue<Action>();
		string username = string.Empty;
		// Bumped by every Connect and Disconnect; a poll loop runs while its session is current.
		int session;

		// The game's Awake calls this again when the scene is reloaded: the new scene gets a fresh
		// client (its own listeners, nothing queued), and the old one stops polling.
		public static void initialize(string apiKey, string secretKey)
		{
			if(instance != null)
			{
				instance.StopPolling();
			}
			instance = new WarpClient();
		}

		public static WarpClient GetInstance()
		{
			return instance;
		}

		public void AddConnectionRequestListener(ConnectionRequestListener listener)
		{
			connectionListeners.Add(listener);
		}

		public void AddChatRequestListener(ChatRequestListener listener)
		{
			chatListeners.Add(listener);
		}

		public void AddLobbyRequestListener(LobbyRequestListener listener)
		{
			lobbyListeners.Add(listener);
		}

		public void AddNotificationListener(NotifyListener listener)
		{
			notifyListeners.Add(listener);
		}

		public void AddRoomRequestListener(RoomRequestListener listener)
		{
			roomListeners.Add(listener);
		}

		// The game sends no peer updates, so this listener is never called.
		public void AddUpdateRequestListener(UpdateRequestListener listener)
		{
		}

		public void AddZoneRequestListener(ZoneRequestListener listener)
		{
			zoneListeners.Add(listener);
		}

		public void Connect(string username)
		{
			this.username = username;
			StopPolling();
			ConnectEvent answer = new ConnectEvent(Result(Request("connect", new JObject())));
			if(answer.getResult() == WarpResponseResultCode.SUCCESS)
			{
				StartPolling();
			}
			Post(connectionListeners, l => l.onConnectDone(answer));
		}

		public void Disconnect()
		{
			StopPolling();
			ConnectEvent answer = new ConnectEvent(Result(Request("disconnect", new JObject())));
			Post(connectionListeners, l => l.onDisconnectDone(answer));
		}

		public void JoinLobby()
		{
			LobbyEvent answer = new LobbyEvent(Result(Request("joinLobby", new JObject())));
			Post(lobbyListeners, l => l.onJoinLobbyDone(answer));
		}

		public void CreateRoom(string name, string owner, int maxUsers, Dictionary<string, object> properties)
		{
			JObject body = new JObject();
			body["name"] = name;
			body["owner"] = owner;
			body["maxUsers"] = maxUsers;
			body["properties"] = ToJson(properties);
			JObject reply = Request("createRoom", body);
			RoomEvent answer = new RoomEvent(Result(reply), ToRoom(reply["room"], null));
			Post(zoneListeners, l => l.onCreateRoomDone(answer));
		}

		public void DeleteRoom(string roomId)
		{
			RoomEvent answer = RoomRequest("deleteRoom", roomId);
			Post(zoneListeners, l => l.onDeleteRoomDone(answer));
		}

		public void GetRoomWithProperties(Dictionary<string, object> properties)
		{
			JObject body = new JObject();
			body["properties"] = ToJson(properties);
			JObject reply = Request("getMatchedRooms", body);
			List<RoomData> rooms = new List<RoomData>();
			if(reply["rooms"] is JArray)
			{
				foreach(JToken room in (JArray)reply["rooms"])
				{
					rooms.Add(ToRoom(room, null));
				}
			}
			MatchedRoomsEvent answer = new MatchedRoomsEvent(Result(reply), rooms.ToArray());
			Post(zoneListeners, l => l.onGetMatchedRoomsDone(answer));
		}

		public void GetLiveUserInfo(string username)
		{
			JObject body = new JObject();
			body["name"] = username;
			LiveUserInfoEvent answer = ToUserInfo(Request("getLiveUserInfo", body), username);
			Post(zoneListeners, l => l.onGetLiveUserInfoDone(answer));
		}

		public void SetCustomUserData(string username, string customData)
		{
			JObject body = new JObject();
			body["name"] = username;
			body["data"] = customData;
			LiveUserInfoEvent answer = ToUserInfo(Request("setCustomUserData", body), username);
			Post(zoneListeners, l => l.onSetCustomUserDataDone(answer));
		}

		public void JoinRoom(string roomId)
		{
			RoomEvent answer = RoomRequest("joinRoom", roomId);
			Post(roomListeners, l => l.onJoinRoomDone(answer));
		}

		public void LeaveRoom(string roomId)
		{
			RoomEvent answer = RoomRequest("leaveRoom", roomId);
			Post(roomListeners, l => l.onLeaveRoomDone(answer));
		}

		public void SubscribeRoom(string roomId)
		{
			RoomEvent answer = RoomRequest("subscribeRoom", roomId);
			Post(roomListeners, l => l.onSubscribeRoomDone(answer));
		}

		public void UnsubscribeRoom(string roomId)
		{
			RoomEvent answer = RoomRequest("unsubscribeRoom", roomId);
			Post(roomListeners, l => l.onUnSubscribeRoomDone(answer));
		}

		public void GetLiveRoomInfo(string roomId)
		{
			JObject body = new JObject();
			body["roomId"] = roomId;
			LiveRoomInfoEvent answer = ToRoomInfo(Request("getLiveRoomInfo", body), roomId);
			Post(roomListeners, l => l.onGetLiveRoomInfoDone(answer));
		}

		// The server removes the keys in remove first, then sets the ones in properties.
		public void UpdateRoomProperties(string roomId, Dictionary<string, object> properties, List<string> remove)
		{
			JObject body = new JObject();
			body["roomId"] = roomId;
			body["properties"] = ToJson(properties);
			body["remove"] = remove == null ? new JArray() : new JArray(remove.ToArray());
			LiveRoomInfoEvent answer = ToRoomInfo(Request("updateRoomProperties", body), roomId);
			Post(roomListeners, l => l.onUpdatePropertyDone(answer));
		}

		// The game's only callers never run (appwarp.StopGame has no caller, onGameStarted no event).
		public void stopGame()
		{
		}

		public void SendChat(string message)
		{
			JObject body = new JObject();
			body["message"] = message;
			byte result = Result(Request("chat", body));
			Post(chatListeners, l => l.onSendChatDone(result));
		}

		public void sendMove(string moveData)
		{
		}

		// Hands what was queued before this call to the listeners, in arrival order.
		public void Update()
		{
			int count;
			lock(received)
			{
				count = received.Count;
			}
			for(; count > 0; count--)
			{
				Action next;
				lock(received)
				{
					next = received.Dequeue();
				}
				next();
			}
		}

		void Post<T>(List<T> listeners, Action<T> call)
		{
			lock(received)
			{
				received.Enqueue(() =>
				{
					foreach(T listener in listeners.ToArray())
					{
						call(listener);
					}
				});
			}
		}

		// Sends one command; the body's "user" is the connected name unless it is already set.
		JObject Request(string command, JObject body)
		{
			if(body["user"] == null)
			{
				body["user"] = username;
			}
			try
			{
				StringContent content = new StringContent(body.ToString(Formatting.None), Encoding.UTF8, "application/json");
				HttpResponseMessage response = StandInHttp.Client.PostAsync(serverUrl + command, content).Result;
				response.EnsureSuccessStatusCode();
				string text = response.Content.ReadAsStringAsync().Result;
				return JsonConvert.DeserializeObject<JObject>(text, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
			}
			catch(Exception e)
			{
				Console.WriteLine("[appwarp] " + command + " failed: " + e.GetBaseException().Message);
				JObject failed = new JObject();
				failed["result"] = connectionError;
				return failed;
			}
		}

		RoomEvent RoomRequest(string command, string roomId)
		{
			JObject body = new JObject();
			body["roomId"] = roomId;
			JObject reply = Request(command, body);
			return new RoomEvent(Result(reply), ToRoom(reply["room"], roomId));
		}

		void StartPolling()
		{
			int mine = Interlocked.Increment(ref session);
			string user = username;
			Thread poller = new Thread(() => Poll(mine, user));
			poller.IsBackground = true;
			poller.Start();
		}

		void StopPolling()
		{
			Interlocked.Increment(ref session);
		}

		// Runs on its own thread while the session lasts; the server holds each poll up to a second.
		void Poll(int mine, string user)
		{
			while(Volatile.Read(ref session) == mine)
			{
				JObject body = new JObject();
				body["user"] = user;
				JObject reply = Request("poll", body);
				if(Volatile.Read(ref session) != mine)
				{
					return;
				}
				if(Result(reply) != WarpResponseResultCode.SUCCESS || !(reply["events"] is JArray))
				{
					Thread.Sleep(1000);
					continue;
				}
				foreach(JToken notification in (JArray)reply["events"])
				{
					Notify(notification);
				}
			}
		}

		void Notify(JToken notification)
		{
			RoomData room = ToRoom(notification["room"], (string)notification["roomId"]);
			string user = (string)notification["user"];
			string sender = (string)notification["sender"];
			switch((string)notification["type"])
			{
			case "userJoinedRoom":
				Post(notifyListeners, l => l.onUserJoinedRoom(room, user));
				break;
			case "userLeftRoom":
				Post(notifyListeners, l => l.onUserLeftRoom(room, user));
				break;
			case "chat":
				ChatEvent chat = new ChatEvent(sender, (string)notification["message"]);
				Post(notifyListeners, l => l.onChatReceived(chat));
				break;
			case "roomPropertyChanged":
				Dictionary<string, object> properties = ToProperties(notification["properties"]);
				Post(notifyListeners, l => l.onUserChangeRoomProperty(room, sender, properties));
				break;
			}
		}

		static byte Result(JObject reply)
		{
			return reply["result"] == null ? connectionError : (byte)(int)reply["result"];
		}

		// A room as the server writes it, {"id", "name", ...}; without one, a room with just the id asked for.
		static RoomData ToRoom(JToken room, string roomId)
		{
			if(room is JObject)
			{
				return new RoomData((string)room["id"], (string)room["name"]);
			}
			return new RoomData(roomId, null);
		}

		static LiveRoomInfoEvent ToRoomInfo(JObject reply, string roomId)
		{
			string[] users = null;
			if(reply["users"] is JArray && ((JArray)reply["users"]).Count > 0)
			{
				users = ((JArray)reply["users"]).ToObject<string[]>();
			}
			return new LiveRoomInfoEvent(Result(reply), ToRoom(reply["room"], roomId), users, ToProperties(reply["properties"]));
		}

		static LiveUserInfoEvent ToUserInfo(JObject reply, string username)
		{
			string name = reply["name"] == null ? username : (string)reply["name"];
			return new LiveUserInfoEvent(Result(reply), name, (string)reply["customData"]);
		}

		static Dictionary<string, object> ToProperties(JToken properties)
		{
			Dictionary<string, object> result = new Dictionary<string, object>();
			if(properties is JObject)
			{
				foreach(JProperty property in ((JObject)properties).Properties())
				{
					result[property.Name] = (string)property.Value;
				}
			}
			return result;
		}

		// Property values travel as text.
		static JObject ToJson(Dictionary<string, object> properties)
		{
			JObject result = new JObject();
			if(properties != null)
			{
				foreach(KeyValuePair<string, object> property in properties)
				{
					result[property.Key] = Convert.ToString(property.Value, CultureInfo.InvariantCulture);
				}
			}
			return result;
		}
	}
}
