// Stand-in for the AppWarp SDK's listener interfaces (com.shephertz.app42.gaming.multiplayer.client.listener):
// each declares only the callbacks the stand-in WarpClient makes.
using System.Collections.Generic;
using com.shephertz.app42.gaming.multiplayer.client.events;

namespace com.shephertz.app42.gaming.multiplayer.client.listener
{
	public interface ConnectionRequestListener
	{
		void onConnectDone(ConnectEvent eventObj);
		void onDisconnectDone(ConnectEvent eventObj);
	}

	public interface LobbyRequestListener
	{
		void onJoinLobbyDone(LobbyEvent eventObj);
	}

	public interface ZoneRequestListener
	{
		void onCreateRoomDone(RoomEvent eventObj);
		void onDeleteRoomDone(RoomEvent eventObj);
		void onGetMatchedRoomsDone(MatchedRoomsEvent eventObj);
		void onGetLiveUserInfoDone(LiveUserInfoEvent eventObj);
		void onSetCustomUserDataDone(LiveUserInfoEvent eventObj);
	}

	public interface RoomRequestListener
	{
		void onJoinRoomDone(RoomEvent eventObj);
		void onLeaveRoomDone(RoomEvent eventObj);
		void onSubscribeRoomDone(RoomEvent eventObj);
		void onUnSubscribeRoomDone(RoomEvent eventObj);
		void onGetLiveRoomInfoDone(LiveRoomInfoEvent eventObj);
		void onUpdatePropertyDone(LiveRoomInfoEvent eventObj);
	}

	public interface ChatRequestListener
	{
		void onSendChatDone(byte result);
	}

	// The game sends no peer updates, so nothing is called here.
	public interface UpdateRequestListener
	{
	}

	/// <summary>
	/// The SDK's NotifyListener also declares callbacks such as onMoveCompleted and onGameStarted;
	/// this stub omits them, so implementers here needn't provide them.
	/// </summary>
	public interface NotifyListener
	{
		void onUserJoinedRoom(RoomData eventObj, string username);
		void onUserLeftRoom(RoomData eventObj, string username);
		void onChatReceived(ChatEvent eventObj);
		void onUserChangeRoomProperty(RoomData roomData, string sender, Dictionary<string, object> properties);
	}
}
