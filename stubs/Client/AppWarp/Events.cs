// Stand-in for the AppWarp SDK's events (com.shephertz.app42.gaming.multiplayer.client.events): what
// WarpClient hands its listeners, plus RoomData and LobbyData. Only the getters the game calls.
using System.Collections.Generic;

namespace com.shephertz.app42.gaming.multiplayer.client.events
{
	public class RoomData
	{
		readonly string id;
		readonly string name;

		public RoomData(string id, string name)
		{
			this.id = id;
			this.name = name;
		}

		public string getId()
		{
			return id;
		}

		public string getName()
		{
			return name;
		}
	}

	// Named by the game's lobby notifications, which the stand-in server never sends.
	public class LobbyData
	{
	}

	// What every answer carries: its result code (WarpResponseResultCode.SUCCESS is 0).
	public class WarpEvent
	{
		readonly byte result;

		public WarpEvent(byte result = 0)
		{
			this.result = result;
		}

		public byte getResult()
		{
			return result;
		}
	}

	public class ConnectEvent : WarpEvent
	{
		public ConnectEvent(byte result) : base(result) {}
	}

	public class LobbyEvent : WarpEvent
	{
		public LobbyEvent(byte result) : base(result) {}
	}

	// Named by the game's listener; WarpClient never produces it (the game asks for no user list).
	public class AllUsersEvent : WarpEvent
	{
	}

	// Named by the game's listener; WarpClient never produces it (the game asks for no room list).
	public class AllRoomsEvent : WarpEvent
	{
		public string[] getRoomIds()
		{
			return new string[0];
		}
	}

	public class RoomEvent : WarpEvent
	{
		readonly RoomData data;

		public RoomEvent(byte result, RoomData data) : base(result)
		{
			this.data = data;
		}

		public RoomData getData()
		{
			return data;
		}
	}

	public class LiveRoomInfoEvent : RoomEvent
	{
		readonly string[] joinedUsers;
		readonly Dictionary<string, object> properties;

		// joinedUsers is null when nobody has joined.
		public LiveRoomInfoEvent(byte result, RoomData data, string[] joinedUsers, Dictionary<string, object> properties) : base(result, data)
		{
			this.joinedUsers = joinedUsers;
			this.properties = properties;
		}

		public string[] getJoinedUsers()
		{
			return joinedUsers;
		}

		public Dictionary<string, object> getProperties()
		{
			return properties;
		}
	}

	public class LiveUserInfoEvent : WarpEvent
	{
		readonly string name;
		readonly string customData;

		public LiveUserInfoEvent(byte result, string name, string customData) : base(result)
		{
			this.name = name;
			this.customData = customData;
		}

		public string getName()
		{
			return name;
		}

		public string getCustomData()
		{
			return customData;
		}
	}

	public class MatchedRoomsEvent : WarpEvent
	{
		readonly RoomData[] roomsData;

		public MatchedRoomsEvent(byte result, RoomData[] roomsData) : base(result)
		{
			this.roomsData = roomsData;
		}

		public RoomData[] getRoomsData()
		{
			return roomsData;
		}
	}

	public class ChatEvent
	{
		readonly string sender;
		readonly string message;

		public ChatEvent(string sender, string message)
		{
			this.sender = sender;
			this.message = message;
		}

		public string getSender()
		{
			return sender;
		}

		public string getMessage()
		{
			return message;
		}
	}

	// Named by the game's listener; WarpClient never produces it (the game sends no peer updates).
	public class UpdateEvent
	{
	}

	// Named by the game's listener; WarpClient never produces it (the game's sendMove never runs).
	public class MoveEvent
	{
		public string getSender()
		{
			return null;
		}
	}
}
