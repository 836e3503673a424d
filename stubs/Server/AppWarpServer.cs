// Stand-in for AppWarp's cloud server (Host appwarp.example): users, the lobby, rooms with properties,
// custom user data, chat and notifications, all in memory. Static rooms are seeded from
// static-rooms.json beside the server assembly.
//
// Protocol (what the stand-in WarpClient speaks, and what a test playing a second user can speak):
//   Every command is  POST http://appwarp.example/<command>  with a JSON object body that names the
//   acting user in "user"; the answer is a JSON object with "result" (0 success, 1 user not
//   connected, 2 room or user not found, 4 bad request: room full, not in that room, static room,
//   room not empty, ...) plus the fields below. A room is written {"id","name","owner","maxUsers"};
//   property values are strings.
//   connect              {user}                       -> {result}  (a name already connected is replaced)
//   disconnect           {user}                       -> {result}  (leaves its room, drops subscriptions)
//   joinLobby            {user}                       -> {result}
//   createRoom           {user,name,owner,maxUsers,properties:{k:v}}  -> {result,room}  (fresh numeric id)
//   deleteRoom           {user,roomId}                -> {result,room}  (only an empty, non-static room)
//   getMatchedRooms      {user,properties:{k:v}}      -> {result,rooms:[room]}  (rooms holding all k=v)
//   getLiveRoomInfo      {user,roomId}                -> {result,room,users:[names in join order],properties}
//   getLiveUserInfo      {user,name}                  -> {result,name,customData}
//   setCustomUserData    {user,name,data}             -> {result,name,customData}
//   joinRoom             {user,roomId}                -> {result,room}  (at most maxUsers; leaves any other room)
//   leaveRoom            {user,roomId}                -> {result,room}
//   subscribeRoom        {user,roomId}                -> {result,room}
//   unsubscribeRoom      {user,roomId}                -> {result,room}
//   updateRoomProperties {user,roomId,properties:{k:v},remove:[k]}  -> {result,room,users,properties}
//                        (the keys in remove go first, then properties are set)
//   chat                 {user,message}               -> {result}  (to every subscriber of the sender's room)
//   poll                 {user,wait?}                 -> {result,events:[...]}  held until events exist
//                        or wait milliseconds (default 1000) pass; returns and forgets the user's events.
//   Events, sent to the subscribers of the room concerned (the acting user too, when subscribed):
//     {"type":"userJoinedRoom","room":room,"user":name}        {"type":"userLeftRoom","room":room,"user":name}
//     {"type":"chat","roomId":id,"sender":name,"message":text}
//     {"type":"roomPropertyChanged","room":room,"sender":name,"properties":{k:v}}  (the properties set)
// Example: curl -x http://127.0.0.1:8642 -d '{"user":"Bob@2"}' http://appwarp.example/connect
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class AppWarpServer
{
	const int success = 0;
	const int notConnected = 1;
	const int notFound = 2;
	const int badRequest = 4;

	class User
	{
		public string Name;
		public string CustomData = string.Empty;
		public string RoomId;
		public HashSet<string> Subscribed = new HashSet<string>();
		public List<JObject> Events = new List<JObject>();
	}

	class Room
	{
		public string Id;
		public string Name;
		public string Owner;
		public int MaxUsers;
		public bool IsStatic;
		public Dictionary<string, string> Properties = new Dictionary<string, string>();
		public List<string> Users = new List<string>();
	}

	static readonly object gate = new object();
	static Dictionary<string, User> users;
	static List<Room> rooms;
	static int nextRoomId;

	static AppWarpServer()
	{
		Reset();
	}

	// Forgets every user and room and seeds the static rooms again.
	public static void Reset()
	{
		lock(gate)
		{
			users = new Dictionary<string, User>();
			rooms = new List<Room>();
			nextRoomId = 1;
			string path = Path.Combine(AppContext.BaseDirectory, "static-rooms.json");
			foreach(JToken seed in JArray.Parse(File.ReadAllText(path)))
			{
				Room room = new Room();
				room.Id = (string)seed["id"];
				room.Name = (string)seed["name"];
				room.Owner = string.Empty;
				room.MaxUsers = (int)seed["maxUsers"];
				room.IsStatic = true;
				SetProperties(room, seed["properties"]);
				rooms.Add(room);
			}
		}
	}

	public static async Task Handle(HttpContext ctx)
	{
		string command = ctx.Request.Path.Value.Trim('/');
		string text = await new StreamReader(ctx.Request.Body).ReadToEndAsync();
		JObject body = JsonConvert.DeserializeObject<JObject>(text, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
		JObject answer;
		if(command == "poll")
		{
			answer = await Poll(body);
		}
		else
		{
			lock(gate)
			{
				answer = Run(command, body);
			}
		}
		if(answer == null)
		{
			ctx.Response.StatusCode = 404;
			return;
		}
		ctx.Response.ContentType = "application/json";
		await ctx.Response.WriteAsync(answer.ToString(Formatting.None));
	}

	static JObject Run(string command, JObject body)
	{
		string name = (string)body["user"];
		if(command == "connect")
		{
			return Connect(name);
		}
		User user = FindUser(name);
		if(user == null)
		{
			return Answer(notConnected);
		}
		string roomId = (string)body["roomId"];
		Room room = FindRoom(roomId);
		switch(command)
		{
		case "disconnect":
			Drop(user);
			return Answer(success);
		case "joinLobby":
			return Answer(success);
		case "createRoom":
			return CreateRoom(body);
		case "deleteRoom":
			return DeleteRoom(room, roomId);
		case "getMatchedRooms":
			return MatchedRooms(body["properties"] as JObject);
		case "getLiveRoomInfo":
			return RoomInfo(room, roomId);
		case "getLiveUserInfo":
			return UserInfo((string)body["name"], null);
		case "setCustomUserData":
			return UserInfo((string)body["name"], (string)body["data"] ?? string.Empty);
		case "joinRoom":
			return JoinRoom(user, room, roomId);
		case "leaveRoom":
			return LeaveRoom(user, room, roomId);
		case "subscribeRoom":
			if(room != null)
			{
				user.Subscribed.Add(room.Id);
			}
			return RoomAnswer(room == null ? notFound : success, room, roomId);
		case "unsubscribeRoom":
			if(room != null)
			{
				user.Subscribed.Remove(room.Id);
			}
			return RoomAnswer(room == null ? notFound : success, room, roomId);
		case "updateRoomProperties":
			return UpdateProperties(user, room, roomId, body);
		case "chat":
			return ToRoomOfSender(user, "chat", "message", (string)body["message"]);
		default:
			return null;
		}
	}

	static JObject Connect(string name)
	{
		User old = FindUser(name);
		if(old != null)
		{
			Drop(old);
		}
		User user = new User();
		user.Name = name;
		users[name] = user;
		return Answer(success);
	}

	// The user leaves its room (its subscribers are told) and is forgotten.
	static void Drop(User user)
	{
		if(user.RoomId != null)
		{
			Leave(user);
		}
		users.Remove(user.Name);
	}

	static JObject CreateRoom(JObject body)
	{
		Room room = new Room();
		do
		{
			room.Id = (nextRoomId++).ToString();
		}
		while(FindRoom(room.Id) != null);
		room.Name = (string)body["name"] ?? string.Empty;
		room.Owner = (string)body["owner"] ?? string.Empty;
		room.MaxUsers = (int)body["maxUsers"];
		SetProperties(room, body["properties"]);
		rooms.Add(room);
		return RoomAnswer(success, room, room.Id);
	}

	static JObject DeleteRoom(Room room, string roomId)
	{
		if(room == null)
		{
			return RoomAnswer(notFound, null, roomId);
		}
		if(room.IsStatic || room.Users.Count > 0)
		{
			return RoomAnswer(badRequest, room, roomId);
		}
		rooms.Remove(room);
		foreach(User user in users.Values)
		{
			user.Subscribed.Remove(room.Id);
		}
		return RoomAnswer(success, room, roomId);
	}

	static JObject MatchedRooms(JObject wanted)
	{
		JArray found = new JArray();
		foreach(Room room in rooms)
		{
			bool matches = true;
			if(wanted != null)
			{
				foreach(JProperty property in wanted.Properties())
				{
					string value;
					if(!room.Properties.TryGetValue(property.Name, out value) || value != Text(property.Value))
					{
						matches = false;
					}
				}
			}
			if(matches)
			{
				found.Add(ToJson(room));
			}
		}
		JObject answer = Answer(success);
		answer["rooms"] = found;
		return answer;
	}

	static JObject RoomInfo(Room room, string roomId)
	{
		JObject answer = RoomAnswer(room == null ? notFound : success, room, roomId);
		if(room != null)
		{
			answer["users"] = new JArray(room.Users.ToArray());
			answer["properties"] = JObject.FromObject(room.Properties);
		}
		return answer;
	}

	// Reads a user's custom data, or sets it first when data is given.
	static JObject UserInfo(string name, string data)
	{
		User user = FindUser(name);
		JObject answer = Answer(user == null ? notFound : success);
		answer["name"] = name;
		if(user != null)
		{
			if(data != null)
			{
				user.CustomData = data;
			}
			answer["customData"] = user.CustomData;
		}
		return answer;
	}

	static JObject JoinRoom(User user, Room room, string roomId)
	{
		if(room == null)
		{
			return RoomAnswer(notFound, null, roomId);
		}
		if(user.RoomId == room.Id)
		{
			return RoomAnswer(success, room, roomId);
		}
		if(room.Users.Count >= room.MaxUsers)
		{
			return RoomAnswer(badRequest, room, roomId);
		}
		if(user.RoomId != null)
		{
			Leave(user);
		}
		room.Users.Add(user.Name);
		user.RoomId = room.Id;
		JObject joined = Event("userJoinedRoom", room);
		joined["user"] = user.Name;
		Notify(room, joined);
		return RoomAnswer(success, room, roomId);
	}

	static JObject LeaveRoom(User user, Room room, string roomId)
	{
		if(room == null)
		{
			return RoomAnswer(notFound, null, roomId);
		}
		if(user.RoomId != room.Id)
		{
			return RoomAnswer(badRequest, room, roomId);
		}
		Leave(user);
		return RoomAnswer(success, room, roomId);
	}

	static void Leave(User user)
	{
		Room room = FindRoom(user.RoomId);
		room.Users.Remove(user.Name);
		user.RoomId = null;
		JObject left = Event("userLeftRoom", room);
		left["user"] = user.Name;
		Notify(room, left);
	}

	static JObject UpdateProperties(User user, Room room, string roomId, JObject body)
	{
		if(room == null)
		{
			return RoomAnswer(notFound, null, roomId);
		}
		if(body["remove"] is JArray)
		{
			foreach(JToken key in (JArray)body["remove"])
			{
				room.Properties.Remove((string)key);
			}
		}
		SetProperties(room, body["properties"]);
		JObject changed = Event("roomPropertyChanged", room);
		changed["sender"] = user.Name;
		changed["properties"] = body["properties"] is JObject ? body["properties"] : new JObject();
		Notify(room, changed);
		return RoomInfo(room, roomId);
	}

	static JObject ToRoomOfSender(User user, string type, string field, string text)
	{
		Room room = FindRoom(user.RoomId);
		if(room == null)
		{
			return Answer(badRequest);
		}
		JObject message = new JObject();
		message["type"] = type;
		message["roomId"] = room.Id;
		message["sender"] = user.Name;
		message[field] = text ?? string.Empty;
		Notify(room, message);
		return Answer(success);
	}

	// Each subscriber of the room gets its own copy of the event.
	static void Notify(Room room, JObject message)
	{
		foreach(User user in users.Values)
		{
			if(user.Subscribed.Contains(room.Id))
			{
				user.Events.Add((JObject)message.DeepClone());
			}
		}
	}

	static async Task<JObject> Poll(JObject body)
	{
		string name = (string)body["user"];
		int wait = body["wait"] == null ? 1000 : (int)body["wait"];
		DateTime end = DateTime.UtcNow.AddMilliseconds(wait);
		User user;
		lock(gate)
		{
			user = FindUser(name);
		}
		if(user == null)
		{
			return Answer(notConnected);
		}
		while(true)
		{
			lock(gate)
			{
				if(FindUser(name) != user)
				{
					return Answer(notConnected);
				}
				if(user.Events.Count > 0 || DateTime.UtcNow >= end)
				{
					JObject answer = Answer(success);
					answer["events"] = new JArray(user.Events.ToArray());
					user.Events.Clear();
					return answer;
				}
			}
			await Task.Delay(20);
		}
	}

	static User FindUser(string name)
	{
		User user;
		return name != null && users.TryGetValue(name, out user) ? user : null;
	}

	static Room FindRoom(string roomId)
	{
		foreach(Room room in rooms)
		{
			if(room.Id == roomId)
			{
				return room;
			}
		}
		return null;
	}

	static void SetProperties(Room room, JToken properties)
	{
		if(properties is JObject)
		{
			foreach(JProperty property in ((JObject)properties).Properties())
			{
				room.Properties[property.Name] = Text(property.Value);
			}
		}
	}

	static string Text(JToken value)
	{
		return value.Type == JTokenType.String ? (string)value : value.ToString(Formatting.None);
	}

	static JObject Answer(int result)
	{
		JObject answer = new JObject();
		answer["result"] = result;
		return answer;
	}

	// A failed answer about an unknown room still carries the id asked for.
	static JObject RoomAnswer(int result, Room room, string roomId)
	{
		JObject answer = Answer(result);
		if(room != null)
		{
			answer["room"] = ToJson(room);
		}
		else
		{
			JObject unknown = new JObject();
			unknown["id"] = roomId;
			answer["room"] = unknown;
		}
		return answer;
	}

	static JObject Event(string type, Room room)
	{
		JObject message = new JObject();
		message["type"] = type;
		message["room"] = ToJson(room);
		return message;
	}

	static JObject ToJson(Room room)
	{
		JObject result = new JObject();
		result["id"] = room.Id;
		result["name"] = room.Name;
		result["owner"] = room.Owner;
		result["maxUsers"] = room.MaxUsers;
		return result;
	}
}
