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

	public class ConnectEvent
	{
		readonly byte result;

		public ConnectEvent(byte result)
		{
			this.result = result;
		}

		public byte getResult()
		{
			return result;
		}
	}

	public class LobbyEvent
	{
		readonly byte result;

		public LobbyEvent(byte result)
		{
			this.result = result;
		}

		public byte getResult()
		{
			return result;
		}
	}

	public class RoomEvent
	{
		readonly byte result;
		readonly RoomData data;

		public RoomEvent(byte result, RoomData data)
		{
			this.result = result;
			this.data = data;
		}

		public byte getResult()
		{
			return result;
		}

		public RoomData getData()
		{
			return data;
		}
	}

	public class LiveRoomInfoEvent
	{
		readonly byte result;
		readonly RoomData data;
		readonly string[] joinedUsers;
		readonly Dictionary<string, object> properties;

		// joinedUsers is null when nobody has joined.
		public LiveRoomInfoEvent(byte result, RoomData data, string[] joinedUsers, Dictionary<string, object> properties)
		{
			this.result = result;
			this.data = data;
			this.joinedUsers = joinedUsers;
			this.properties = properties;
		}

		public byte getResult()
		{
			return result;
		}

		public RoomData getData()
		{
			return data;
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

	public class LiveUserInfoEvent
	{
		readonly byte result;
		readonly string name;
		readonly string customData;

		public LiveUserInfoEvent(byte result, string name, string customData)
		{
			this.result = result;
			this.name = name;
			this.customData = customData;
		}

		public byte getResult()
		{
			return result;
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

	public class MatchedRoomsEvent
	{
		readonly byte result;
		readonly RoomData[] roomsData;

		public MatchedRoomsEvent(byte result, RoomData[] roomsData)
		{
			this.result = result;
			this.roomsData = roomsData;
		}

		public byte getResult()
		{
			return result;
		}

		public RoomData[] getRoomsData()
		{
			return roomsData;
		}
	}

	// Named by the game's listener; WarpClient never produces it (the game asks for no room list).
	public class AllRoomsEvent
	{
		readonly byte result;
		readonly string[] roomIds;

		public AllRoomsEvent(byte result, string[] roomIds)
		{
			this.result = result;
			this.roomIds = roomIds;
		}

		public byte getResult()
		{
			return result;
		}

		public string[] getRoomIds()
		{
			return roomIds;
		}
	}

	// Named by the game's listener; WarpClient never produces it (the game asks for no user list).
	public class AllUsersEvent
	{
		readonly byte result;

		public AllUsersEvent(byte result)
		{
			this.result = result;
		}

		public byte getResult()
		{
			return result;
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

	public class MoveEvent
	{
		readonly string sender;

		public MoveEvent(string sender)
		{
			this.sender = sender;
		}

		public string getSender()
		{
			return sender;
		}
	}
}
