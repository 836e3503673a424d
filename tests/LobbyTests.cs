// The lobby's jobs through the scene's own buttons on one device; other devices' parts go to the
// server over its protocols.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

static class Lobby
{
	/// <summary>
	/// Reading Device.Proxy runs Device's static initialization, which starts the in-process server
	/// and sets this address first. Every fixed host below (app42.example, chipserver.example) then
	/// reaches that server in proxy form. Network(true) restarts on the same port, so this client
	/// stays usable across a restart.
	/// </summary>
	static readonly HttpClient http = new HttpClient(new HttpClientHandler { Proxy = new WebProxy(Device.Proxy), UseProxy = true });

	// A GET, or a POST of the body (App42's protocol: stubs/Server/App42Server.cs).
	public static JObject Ask(string url, JObject body = null)
	{
		// A null body sends a GET, and anything else is posted as JSON. Both calls block on
		// Result. The reply is always parsed as a JSON object, so an empty reply, such as the chip
		// server's 404, makes JObject.Parse throw.
		HttpResponseMessage answer = body == null ? http.GetAsync(url).Result : http.PostAsync(url, new StringContent(body.ToString(), Encoding.UTF8, "application/json")).Result;
		return JObject.Parse(answer.Content.ReadAsStringAsync().Result);
	}

	/// <summary>
	/// Reads one array from the push service's record for a user. The tests use the "messages" and
	/// "deviceTokens" fields. The user goes into the query unescaped.
	/// </summary>
	public static JArray Push(string user, string field)
	{
		return (JArray)Ask("http://app42.example/push/user?user=" + user)[field];
	}

	/// <summary>
	/// Stored invitations whose ReceiverId equals receiver. Each returned document keeps the
	/// invitation as a JSON string under "json", which callers parse a second time.
	/// </summary>
	public static JArray Invitations(string receiver)
	{
		return (JArray)Ask("http://app42.example/storage/findByKeyValue", new JObject { ["db"] = "TEENPATTI", ["collection"] = "Invitations", ["key"] = "ReceiverId", ["value"] = receiver })["documents"];
	}

	// An invitation as another device stores it (MultiPlayerController.BtnSendInvitation).
	public static void Invite(string sender, string name, string roomId)
	{
		// ReceiverId is fixed at "100001", the id the default account signs in with. So every
		// invitation built here targets the device's own player. CreateTime is UTC in round-trip
		// format.
		JObject doc = new JObject { ["RoomId"] = roomId, ["SenderId"] = sender, ["ReceiverId"] = "100001", ["UserName"] = name, ["BootAmount"] = "10", ["CreateTime"] = DateTime.UtcNow.ToString("o") };
		// The document is stored as a string field, not a nested object. This is why readers of
		// "json" must parse again.
		Ask("http://app42.example/storage/insert", new JObject { ["db"] = "TEENPATTI", ["collection"] = "Invitations", ["json"] = doc.ToString() });
	}

	// The user's scores, or the new one when a value is saved.
	public static JToken Scores(string user, int save = -1)
	{
		// A negative save reads the user's scores through byUser. A zero or positive save posts to
		// save with that value. Either way, the "scores" token of the reply is returned.
		return Ask("http://app42.example/game/score/" + (save < 0 ? "byUser" : "save"), new JObject { ["game"] = "TeenPatti", ["user"] = user, ["score"] = save })["scores"];
	}

	// The chip server's count for a player, after storing token when one is given.
	public static int Chips(string fbId, int token = -1)
	{
		// A negative token only reads amount.php, which gives 0 for an unknown player. Otherwise
		// update_token.php stores the token, creating the player if new. For example,
		// Chips("100001", 1100) stores 1100 and returns 1100.
		string page = token < 0 ? "amount.php?fb_id=" + fbId : "update_token.php?fb_id=" + fbId + "&token=" + token;
		// The chip server answers {"Data":[{"token":"N"}]} with the count as a string. The int
		// cast converts that text.
		return (int)Ask("http://chipserver.example/teenpatti/" + page)["Data"][0]["token"];
	}

	// A room another user makes, with the properties the game matches on.
	public static string Room(Peer owner, string mode, string level)
	{
		// TableMode and TableLavle are the two properties that Matched queries on. TableState
		// starts as "Empty".
		JObject properties = new JObject { ["TableMode"] = mode, ["TableState"] = "Empty", ["TableLavle"] = level };
		// The owner creates the room but does not sit in it; Sit must be called for that. Five
		// seats match maxUsers 5.
		return (string)owner.Send("createRoom", new JObject { ["name"] = owner.Name, ["owner"] = owner.Name, ["maxUsers"] = 5, ["properties"] = properties })["room"]["id"];
	}

	/// <summary>
	/// Rooms whose TableMode and TableLavle both equal the given values. A room differing in either
	/// one is not returned.
	/// </summary>
	public static JArray Matched(Peer asker, string mode, string level)
	{
		return (JArray)asker.Send("getMatchedRooms", new JObject { ["properties"] = new JObject { ["TableMode"] = mode, ["TableLavle"] = level } })["rooms"];
	}

	/// <summary>
	/// The whole reply is returned. Tests read its "result", "users" and "properties".
	/// </summary>
	public static JObject Info(Peer asker, string roomId)
	{
		return asker.Send("getLiveRoomInfo", new JObject { ["roomId"] = roomId });
	}

	/// <summary>
	/// The user's custom data, which Sit sets to the seat number as a string. A user who never set
	/// it reads "", as the first sign-in test expects.
	/// </summary>
	public static string Seat(Peer asker, string user)
	{
		return (string)asker.Send("getLiveUserInfo", new JObject { ["name"] = user })["customData"];
	}

	/// <summary>
	/// Direct children of the grid in transform order, keeping only those whose own activeSelf is
	/// true. Inactive rows left in a grid are therefore not counted.
	/// </summary>
	public static List<Transform> Rows(GameObject grid)
	{
		return grid.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToList();
	}

	/// <summary>
	/// The texts of the named child labels, joined with "|". For example, "Bronze
	/// Table|10|1280|0/5|1001". A missing child throws.
	/// </summary>
	public static string Texts(Transform row, params string[] labels)
	{
		return string.Join("|", labels.Select(l => row.FindChild(l).GetComponent<UILabel>().text));
	}

	// The device's clock moves to that time zone (null: the machine's own).
	public static void Zone(string id)
	{
		// Setting TZ to null removes the variable. The clock then falls back to the machine's
		// zone.
		Environment.SetEnvironmentVariable("TZ", id);
		// Without clearing the cache, TimeZoneInfo.Local would keep the zone it had already
		// loaded.
		TimeZoneInfo.ClearCachedData();
	}

	// The network goes (the in-process server stops) and comes back on the same port.
	public static void Network(bool up)
	{
		// Stopping leaves ChipServer's static counts intact, so stored chips outlive the outage.
		// Starting again reuses the port from Device.Proxy, so the http_proxy variable set at
		// start-up still points at it.
		if(up)
			Device.Server = StandInServer.Start(new Uri(Device.Proxy).Port);
		else
			Device.Server.StopAsync().Wait();
	}
}

// Each test keeps what the game prints and ends with no exception from the game's scripts.
public abstract class LobbyTest : IDisposable
{
	/// <summary>
	/// Saved so Dispose can put the real console back.
	/// </summary>
	readonly TextWriter console = Console.Out;
	/// <summary>
	/// Collects the server's "[server]" request lines together with whatever the game prints.
	/// </summary>
	readonly StringWriter printed = new StringWriter();

	/// <summary>
	/// xUnit builds a new instance for each test, so this constructor and Dispose wrap every single
	/// test.
	/// </summary>
	protected LobbyTest()
	{
		// Wrapped as synchronized because the server's request threads and the game write to the
		// console at the same time.
		Console.SetOut(TextWriter.Synchronized(printed));
	}

	protected string Printed
	{
		get
		{
			// Takes a lock on the current Console.Out while copying the text, since other threads
			// may still be writing to it.
			lock(Console.Out)
				return printed.ToString();
		}
	}

	/// <summary>
	/// Restores the console before asserting, so the console comes back even when the assertion
	/// fails.
	/// </summary>
	public void Dispose()
	{
		Console.SetOut(console);
		// Device.Start clears Engine.Exceptions, so this checks only exceptions the game's scripts
		// raised during this test.
		Assert.Empty(Engine.Exceptions);
	}
}

/// <summary>
/// Sign-in from the login button, and the retry paths when the network or the Facebook request
/// fails.
/// </summary>
public class SignInTests : LobbyTest
{
	/// <summary>
	/// A first sign-in on the carol account creates the player with the chip server's 5000 chips.
	/// It loads the two friends, computes level 9 and joins AppWarp with an empty seat. It
	/// registers for push and leaves one leaderboard score whose id is kept in the ScoreId pref.
	/// </summary>
	[Fact]
	public void FirstRunSignsInToEveryService()
	{
		Device.Start("carol");
		Assert.True(Device.Active("fbLoginScreen"));
		Commands.Run("click btnLogin");
		Assert.True(Device.Until(() => Device.Label("lblPlayerChipes") == "$ 5000" && PlayerPrefs.GetInt("isIdStored") == 1 && !MultiPlayerController.Instance.popUpLoading.activeSelf));
		Assert.Equal("Caroline Fairweather", Device.Label("lblPlayerName"));
		Assert.NotNull(FBHandler.Instance.playerPic.mainTexture);
		Assert.Equal(new[] { "Alice Walker", "Bob Stone" }, MultiPlayerController.Instance.FBUserName);
		Assert.Equal(new[] { "100001", "100002" }, MultiPlayerController.Instance.FBUserID);
		Assert.Equal(9, AmountCalculation.Instance.playerLavleNo);
		Assert.Equal("Caroli@100003", appwarp.Instance.username);
		Assert.Equal("", Lobby.Seat(new Peer("Bob@100002"), "Caroli@100003"));
		Assert.Contains("registerForNotification(Success, PushSample, StoreDeviceId)", Printed);
		Assert.Equal(PlayerPrefs.GetString("ScoreId"), (string)Assert.Single(Lobby.Scores("Caroline Fairweather@100003"))["scoreId"]);
	}

	/// <summary>
	/// With the server down and IsFBLogin preset to 1, the device starts signing in without a
	/// click. It ends on the retry screen with the loading popup hidden.
	/// </summary>
	[Fact]
	public void NoNetworkShowsRetryAndTryAgainSignsIn()
	{
		try
		{
			Lobby.Network(false);
			Device.Start("alice", new Dictionary<string, int> { ["IsFBLogin"] = 1 });
			Assert.True(Device.Until(() => Device.Active("ICLoginScreen")));
			Assert.False(MultiPlayerController.Instance.popUpLoading.activeSelf);
		}
		finally
		{
			// Done in finally so that a failed assertion still leaves a server for the tests that
			// follow.
			Lobby.Network(true);
		}
		Commands.Run("call FBHandler.BtnTryAgain");
		Assert.True(Device.Until(() => Device.Label("lblPlayerChipes") == "$ 5000" && appwarp.Instance.username == "Alice@100001"));
		Assert.False(Device.Active("ICLoginScreen") || Device.Active("fbLoginScreen"));
	}

	/// <summary>
	/// The nobody account's Facebook requests fail, which must show the retry screen. After the
	/// account is switched, Try Again returns to the login button at once, and a second login loads
	/// both friends.
	/// </summary>
	[Fact]
	public void AFailedFacebookRequestShowsRetry()
	{
		Device.Start("nobody");
		Commands.Run("click btnLogin");
		Assert.True(Device.Until(() => Device.Active("ICLoginScreen")));
		Assert.False(MultiPlayerController.Instance.popUpLoading.activeSelf);
		Environment.SetEnvironmentVariable("FB_ACCOUNT", Path.Combine(Device.Repo, "stubs", "accounts", "alice.json"));
		Commands.Run("call FBHandler.BtnTryAgain");
		Assert.True(Device.Active("fbLoginScreen"));
		Commands.Run("click btnLogin");
		Assert.True(Device.Until(() => Device.Label("lblPlayerChipes") == "$ 5000" && MultiPlayerController.Instance.FBUserName.Count == 2));
	}

	/// <summary>
	/// Sets the server's chips and leaderboard score to 1100 behind the device's back, then
	/// recalculates the level. BtnUpdateChipes must bring both server values back to 5000. At 5000
	/// chips, the level is 9 and the base amount is 10.
	/// </summary>
	[Fact]
	public void LevelFollowsChipsAndResetReachesServerAndLeaderboard()
	{
		Device.SignIn();
		Assert.True(Device.Until(() => PlayerPrefs.GetInt("isIdStored") == 1));
		PlayerPrefs.SetInt("PlayerChipes", Lobby.Chips("100001", 1100));
		Lobby.Ask("http://app42.example/game/score/edit", new JObject { ["scoreId"] = PlayerPrefs.GetString("ScoreId"), ["score"] = 1100 });
		Commands.Run("call AmountCalculation.PlayerLavleManager");
		Commands.Run("call FBHandler.BtnUpdateChipes");
		// Until polls the chip server and App42 on every 50 ms frame until both report 5000.
		Assert.True(Device.Until(() => Lobby.Chips("100001") == 5000 && (int)Lobby.Scores("Alice Walker@100001")[0]["value"] == 5000));
		Assert.Equal("$ 5000", Device.Label("lblPlayerChipes"));
		Assert.Equal(new[] { 9, 10 }, new[] { AmountCalculation.Instance.playerLavleNo, AmountCalculation.Instance.baseAmount });
	}
}

/// <summary>
/// Play Now either takes a matching room's free seat or creates a room when nothing matches.
/// </summary>
public class PlayNowTests : LobbyTest
{
	/// <summary>
	/// A Public room at level 9, matching the signed-in player, with one peer at seat 0. Play Now
	/// shows that peer, offers join on free seats and remembers the room to join.
	/// </summary>
	[Fact]
	public void PlayNowOffersTheSeatsOfAMatchedRoom()
	{
		Device.SignIn();
		Peer bob = new Peer("Bob@100002");
		string room = Lobby.Room(bob, "Public", "9");
		bob.Sit(room, 0);
		Commands.Run("call MultiPlayerController.BtnPlayNow");
		Assert.True(Device.Until(() => Device.Label("Tables/0/lblUserName1") == "Bob" && Device.Active("Tables/4/btnJoin")));
		Assert.Equal(room, MultiPlayerController.Instance.roomIdToJoin);
		Assert.False(Device.Active("Tables/0/btnJoin") || Device.Active("optionScreen"));
	}

	/// <summary>
	/// Neither room matches: one is Public at level 3 and the other is Private at level 9. So the
	/// device creates a Public level 9 room with itself alone at seat 0 and offers invite on seat
	/// 1.
	/// </summary>
	[Fact]
	public void PlayNowWithoutMatchCreatesARoomAtSeatZero()
	{
		Device.SignIn();
		Peer bob = new Peer("Bob@100002");
		bob.Sit(Lobby.Room(bob, "Public", "3"), 0);
		Lobby.Room(bob, "Private", "9");
		Commands.Run("call MultiPlayerController.BtnPlayNow");
		Assert.True(Device.Until(() => Lobby.Matched(bob, "Public", "9").Count == 1 && Lobby.Seat(bob, "Alice@100001") == "0" && Device.Label("Tables/0/lblUserName1") == "Alice"));
		Assert.Equal(new[] { "Alice@100001" }, Lobby.Info(bob, (string)Lobby.Matched(bob, "Public", "9")[0]["id"])["users"].Values<string>());
		Assert.True(Device.Active("Tables/1/btnInvite"));
	}

	/// <summary>
	/// The player is stored with 5 chips before login. insert_user keeps an existing count, so the
	/// device shows $ 5 rather than 5000. Play Now then shows a passing error screen, creates no
	/// room at level "0" and stays on the main menu.
	/// </summary>
	[Fact]
	public void PlayNowBelowLevelOneShowsTheError()
	{
		Device.Start();
		Lobby.Chips("100001", 5);
		Commands.Run("click btnLogin");
		Assert.True(Device.Until(() => Device.Label("lblPlayerChipes") == "$ 5" && appwarp.Instance.username.Length > 0));
		Commands.Run("call MultiPlayerController.BtnPlayNow");
		Assert.True(Device.Until(() => Device.Active("errorScreen")));
		Assert.True(Device.Until(() => !Device.Active("errorScreen")));
		Assert.Empty(Lobby.Matched(new Peer("Bob@100002"), "Public", "0"));
		Assert.Equal("MainMenuScreen", GUIManager.Instance.gameState);
	}

	/// <summary>
	/// Five peers at seats 0 to 4 fill one room. Play Now must delete the other, empty room, which
	/// Info then reports with result 2. It must also set the full room's TableState to Full.
	/// </summary>
	[Fact]
	public void PlayNowDeletesEmptyMatchedRoomsAndMarksFullOnes()
	{
		Device.SignIn();
		Peer owner = new Peer("Dan@100009");
		string empty = Lobby.Room(owner, "Public", "9"), full = Lobby.Room(owner, "Public", "9");
		for(int i = 0; i < 5; i++)
			new Peer("P" + i + "@20000" + i).Sit(full, i);
		Commands.Run("call MultiPlayerController.BtnPlayNow");
		Assert.True(Device.Until(() => (int)Lobby.Info(owner, empty)["result"] == 2 && (string)Lobby.Info(owner, full)["properties"]["TableState"] == "Full"));
	}
}

/// <summary>
/// Private tables from the slider, the fixed tables list and the seat rotation on join.
/// </summary>
public class TableChoiceTests : LobbyTest
{
	/// <summary>
	/// A slider at 0.5 ends on the error screen with the popup closed. At 0.2 a Private room of
	/// level 4 is created with only the device in it, and no level 10 room exists.
	/// </summary>
	[Fact]
	public void PrivateTableTakesTheSliderStakesAndSeatsMe()
	{
		Device.SignIn();
		Commands.Run("call MultiPlayerController.BtnPrivateTable");
		Commands.Run("slide popUpCreatTable/Slider 0.5");
		Commands.Run("call MultiPlayerController.Createtable");
		Assert.True(Device.Until(() => Device.Active("errorScreen") && !Device.Active("popUpCreatTable")));
		Assert.Equal("MainMenuScreen", GUIManager.Instance.gameState);
		Commands.Run("call MultiPlayerController.BtnPrivateTable");
		Commands.Run("slide popUpCreatTable/Slider 0.2");
		Commands.Run("call MultiPlayerController.Createtable");
		Peer bob = new Peer("Bob@100002");
		Assert.True(Device.Until(() => Lobby.Matched(bob, "Private", "4").Count == 1 && !Device.Active("popUpCreatTable")));
		Assert.Empty(Lobby.Matched(bob, "Private", "10"));
		Assert.Equal(new[] { "Alice@100001" }, Lobby.Info(bob, (string)Lobby.Matched(bob, "Private", "4")[0]["id"])["users"].Values<string>());
		Assert.Equal("Alice", Device.Label("Tables/0/lblUserName1"));
	}

	/// <summary>
	/// The static rooms 1001 to 1003 are listed with one peer already in 1002. Rows are sorted
	/// before comparing because grid order is not checked.
	/// </summary>
	[Fact]
	public void StaticTablesListAndPlayOpensTheSeats()
	{
		Device.SignIn();
		new Peer("Bob@100002").Sit("1002", 0);
		Commands.Run("call MultiPlayerController.BtnPlayOnTable");
		GameObject grid = MultiPlayerController.Instance.gridRoom;
		Assert.True(Device.Until(() => Lobby.Rows(grid).Count == 3));
		List<string> rows = Lobby.Rows(grid).Select(r => Lobby.Texts(r, "lblTableName", "lblBootAmount", "lblMaxBet", "lblPlayer", "lblRoomID")).ToList();
		Assert.Equal(new[] { "Bronze Table|10|1280|0/5|1001", "Gold Table|500|64000|0/5|1003", "Silver Table|100|12800|1/5|1002" }, rows.OrderBy(r => r));
		// The +1 turns the zero-based row index into the counted-from-one button number that
		// btnPlay# takes.
		Commands.Run("click btnPlay#" + (rows.FindIndex(r => r.StartsWith("Silver")) + 1));
		Assert.True(Device.Until(() => Device.Label("Tables/0/lblUserName1") == "Bob" && Device.Active("Tables/1/btnJoin")));
		Assert.False(Device.Active("playOnTableScreen"));
		Assert.Equal("1002", MultiPlayerController.Instance.roomIdToJoin);
		Assert.Equal(100, AmountCalculation.Instance.baseAmount);
	}

	/// <summary>
	/// Joining seat 2 rotates the table. Seat 2 takes seat 0's old position, and seat 0 moves to
	/// where seat 3 was. The label named by the AppWarp user shows the player's chips.
	/// </summary>
	[Fact]
	public void JoinTurnsTheTableAndOffersInvite()
	{
		Device.SignIn();
		Peer bob = new Peer("Bob@100002");
		bob.Sit(Lobby.Room(bob, "Public", "9"), 0);
		Commands.Run("call MultiPlayerController.BtnPlayNow");
		Assert.True(Device.Until(() => Device.Active("Tables/2/btnJoin")));
		Vector3 bottom = GameObject.Find("Tables/0").transform.localPosition, left = GameObject.Find("Tables/3").transform.localPosition;
		Commands.Run("click Tables/2/btnJoin");
		Assert.True(Device.Until(() => Lobby.Seat(bob, "Alice@100001") == "2"));
		Assert.Equal(bottom, GameObject.Find("Tables/2").transform.localPosition);
		Assert.Equal(left, GameObject.Find("Tables/0").transform.localPosition);
		Assert.Equal("Alice|$5000", Device.Label("Tables/2/lblUserName3") + "|" + Device.Label("Tables/2/Alice@100001"));
		// Once seated, each free seat offers invite and not join. The peer's seat 0 offers
		// neither.
		foreach(int seat in new[] { 1, 3, 4 })
			Assert.True(Device.Active("Tables/" + seat + "/btnInvite") && !Device.Active("Tables/" + seat + "/btnJoin"));
		Assert.False(Device.Active("Tables/0/btnInvite") || Device.Active("Tables/0/btnJoin"));
	}
}

/// <summary>
/// Sending, fetching, accepting and declining invitations.
/// </summary>
public class InvitationTests : LobbyTest
{
	/// <summary>
	/// Only the first friend stays ticked, since the second is toggled on then off. So exactly one
	/// invitation document and one push go to 100002, and none go to 100003.
	/// </summary>
	[Fact]
	public void TickedFriendsGetOneStoredInvitationAndOnePushEach()
	{
		Device.SignIn();
		Commands.Run("call MultiPlayerController.BtnPlayNow");
		Assert.True(Device.Until(() => Device.Label("Tables/0/lblUserName1") == "Alice" && appwarp.Instance.roomIdForInvite != null));
		Commands.Run("click Tables/1/btnInvite");
		Assert.Equal(new[] { "Bob Stone", "Caroline Fairweather" }, Lobby.Rows(MultiPlayerController.Instance.gridInviteFb).Select(r => Lobby.Texts(r, "UserName")));
		Commands.Run("toggle InviteRow(Clone)/0 true");
		Commands.Run("toggle InviteRow(Clone)/1 true");
		Commands.Run("toggle InviteRow(Clone)/1 false");
		Commands.Run("call MultiPlayerController.BtnSendInvitation");
		Assert.True(Device.Until(() => Lobby.Invitations("100002").Count == 1 && Lobby.Push("100002", "messages").Count == 1));
		// The stored "json" string is parsed again to read the invitation's own fields.
		JObject doc = JObject.Parse((string)Lobby.Invitations("100002")[0]["json"]);
		Assert.Equal(new[] { appwarp.Instance.roomIdForInvite, "100001", "Alice Walker", "10" }, new[] { "RoomId", "SenderId", "UserName", "BootAmount" }.Select(k => (string)doc[k]));
		Assert.Equal("Hey, Alice Walker sent you invitation for Teen Pati !", (string)Lobby.Push("100002", "messages")[0]);
		Assert.Empty(Lobby.Invitations("100003"));
		Assert.Empty(Lobby.Push("100003", "messages"));
		Assert.True(Device.Active("gamePlayScreen") && !Device.Active("scrollFBFriends"));

		// Sent from India, received in New York: the invitation is as new there.
		string zone = Environment.GetEnvironmentVariable("TZ");
		// An invitation sent under India's zone and read under New York's must still count as new.
		// The finally restores the earlier TZ, including none.
		try
		{
			Lobby.Zone("Asia/Kolkata");
			Commands.Run("call MultiPlayerController.BtnSendInvitation");
			Assert.True(Device.Until(() => Lobby.Invitations("100002").Count == 2));
			Lobby.Zone("America/New_York");
			MultiPlayerController.Instance.StoreReceivedInvitationInPlayerPref((string)Lobby.Invitations("100002")[1]["json"]);
			Assert.Equal(1, PlayerPrefs.GetInt("InvitationCounter"));
		}
		finally
		{
			Lobby.Zone(zone);
		}
	}

	/// <summary>
	/// An invitation stored before login is fetched at sign-in and removed from the server, then
	/// shown as one row. Accepting it opens the room's seats, resets the counter to 0 and empties
	/// the list.
	/// </summary>
	[Fact]
	public void InvitationFetchedAtSignInAndAcceptOpensSeats()
	{
		Device.Start();
		Peer bob = new Peer("Bob@100002");
		string room = Lobby.Room(bob, "Private", "9");
		bob.Sit(room, 0);
		Lobby.Invite("100002", "Bob Stone", room);
		Commands.Run("click btnLogin");
		GameObject grid = MultiPlayerController.Instance.gridRInvitation;
		Assert.True(Device.Until(() => Lobby.Rows(grid).Count == 1 && Lobby.Invitations("100001").Count == 0 && Device.Label("lblPlayerChipes") == "$ 5000"));
		Assert.Equal("Bob Stone|" + room + "|Boot Value : 10", Lobby.Texts(Lobby.Rows(grid)[0], "UserName", "RoomId", "BootAmount"));
		Assert.True(Device.Active("scrollInvitation") && !Device.Active("helpScreen"));
		Commands.Run("click btnAccept");
		Assert.True(Device.Until(() => Device.Label("Tables/0/lblUserName1") == "Bob" && Device.Active("Tables/1/btnJoin")));
		Assert.Equal(room, MultiPlayerController.Instance.roomIdToJoin);
		Assert.Equal(0, PlayerPrefs.GetInt("InvitationCounter"));
		Assert.Empty(Lobby.Rows(grid));
	}

	/// <summary>
	/// Two invitations arrive while at a table, and going back to the lobby fetches both. Declining
	/// the first leaves the other, with a counter of 1. Back then clears the list and hides it.
	/// </summary>
	[Fact]
	public void LobbyFetchesInvitationsDeclineAndBack()
	{
		Device.SignIn();
		Commands.Run("call MultiPlayerController.BtnPlayNow");
		Assert.True(Device.Until(() => Device.Label("Tables/0/lblUserName1") == "Alice"));
		Lobby.Invite("100002", "Bob Stone", "7");
		Lobby.Invite("100003", "Caroline Fairweather", "8");
		Commands.Run("key Escape");
		// The short runs give the UI a couple of frames to finish each step before the grid is
		// read.
		Device.Run(0.1f);
		Commands.Run("call GUIManager.BtnBackToLobby");
		GameObject grid = MultiPlayerController.Instance.gridRInvitation;
		Assert.True(Device.Until(() => Lobby.Rows(grid).Count == 2));
		Assert.True(Device.Active("optionScreen"));
		Commands.Run("click btnDecline#1");
		Device.Run(0.2f);
		Assert.Equal(new[] { "Caroline Fairweather" }, Lobby.Rows(grid).Select(r => Lobby.Texts(r, "UserName")));
		Assert.Equal(1, PlayerPrefs.GetInt("InvitationCounter"));
		Commands.Run("call MultiPlayerController.BtnBackInvitation");
		Device.Run(0.1f);
		Assert.Empty(Lobby.Rows(grid));
		Assert.False(Device.Active("scrollInvitation"));
	}
}

/// <summary>
/// Leaderboard, menu navigation, settings and sound.
/// </summary>
public class MenuTests : LobbyTest
{
	/// <summary>
	/// Four scores exist, but one belongs to a user outside the friends list. The board must show
	/// only the player and the two friends, highest first, each with a picture from the blank PNG
	/// host.
	/// </summary>
	[Fact]
	public void LeaderboardRanksMeAndFriendsWithPictures()
	{
		Device.Start();
		foreach(string entry in new[] { "Alice Walker@100001=5000", "Bob Stone@100002=8000", "Caroline Fairweather@100003=3000", "Dan Stranger@100009=9000" })
			Lobby.Scores(entry.Split('=')[0], int.Parse(entry.Split('=')[1]));
		Commands.Run("click btnLogin");
		Assert.True(Device.Until(() => Device.Label("lblPlayerChipes") == "$ 5000" && PlayerPrefs.GetInt("isIdStored") == 1));
		Commands.Run("call MultiPlayerController.BtnLeaderBoard");
		GameObject grid = GUIManager.Instance.gridLeaderBoard;
		Assert.True(Device.Until(() => Lobby.Rows(grid).Count == 3 && Lobby.Rows(grid).All(r => r.FindChild("ProfilePic").GetComponent<UITexture>().mainTexture != null)));
		Assert.Equal(new[] { "Bob Stone|$ 8000", "Alice Walker|$ 5000", "Caroline Fairweather|$ 3000" }, Lobby.Rows(grid).Select(r => Lobby.Texts(r, "lblUserName", "lblScore")));
		Assert.False(MultiPlayerController.Instance.popUpLoading.activeSelf);
		Commands.Run("call GUIManager.BtnBackLeader");
		Device.Run(0.1f);
		Assert.Empty(Lobby.Rows(grid));
		Assert.False(Device.Active("LeaderBoardScreen"));
	}

	// A button (Type.Method) or a key; then the screen shows or hides.
	static void Step(string input, string screen, bool shown)
	{
		// An input starting with "key" is passed as is; any other input is a Type.Method button,
		// run with "call".
		Commands.Run(input.StartsWith("key") ? input : "call " + input);
		Assert.True(Device.Until(() => Device.Active(screen) == shown));
	}

	/// <summary>
	/// Each screen opens and closes, and Escape steps back one level at a time. Escape from the
	/// main menu finally asks the engine to quit.
	/// </summary>
	[Fact]
	public void MenusOpenCloseAndEscapeStepsBack()
	{
		Device.SignIn();
		Step("GUIManager.BtnSettings", "settingScreen", true);
		Step("GUIManager.BtnAbout", "aboutGame", true);
		Assert.Equal("User Id :100001", Device.Label("aboutGame/lblUserId"));
		Step("key Escape", "aboutGame", false);
		Step("key Escape", "settingScreen", false);
		Step("MultiPlayerController.BtnLeaderBoard", "LeaderBoardScreen", true);
		Step("key Escape", "LeaderBoardScreen", false);
		Step("MultiPlayerController.BtnPlayOnTable", "playOnTableScreen", true);
		Step("key Escape", "playOnTableScreen", false);
		Step("MultiPlayerController.BtnPrivateTable", "popUpCreatTable", true);
		Step("key Escape", "popUpCreatTable", false);
		Step("MultiPlayerController.FillFBFriendsGrids", "scrollFBFriends", true);
		Step("key Escape", "scrollFBFriends", false);
		Step("GUIManager.BtnInfo", "infoScreen", true);
		Assert.Equal("On this table the boot amount is 10", Device.Label("infoScreen/lblBoot"));
		Step("TweenManager.ScaleDownPopUpInfo", "infoScreen", false);
		Step("key Escape", "popUpBackToLobby", true);
		Step("GUIManager.BtnCloceMenu", "popUpBackToLobby", false);
		Step("GUIManager.BtnPlayerInfo", "playerInfoScreen", true);
		Assert.Equal(new[] { "Alice Walker", "Levle : 9", "User Id :100001", "Your Chips : 5000" }, GUIManager.Instance.lblPlayerInfoScreen.Take(4).Select(l => l.text));
		Step("key Escape", "playerInfoScreen", false);
		Commands.Run("key Escape");
		Device.Run(0.1f);
		Assert.True(Engine.QuitRequested);
	}

	/// <summary>
	/// Logging out clears the login, id and device-token flags and the ScoreId. The sound setting
	/// from before logout remains, with IsSoundOn at 1 and volume 1. BtnSoundOn afterwards sets
	/// both to 0.
	/// </summary>
	[Fact]
	public void SoundOutlivesLogOutRateAndAppRequest()
	{
		Device.SignIn();
		Assert.True(Device.Until(() => PlayerPrefs.GetInt("isIdStored") == 1));
		Assert.Equal(0f, Main.Instance.inGameSounds[3].volume);
		Commands.Run("call GUIManager.BtnSoundOff");
		Commands.Run("call GUIManager.BtnRate");
		Commands.Run("call FBHandler.BtnAppRequest");
		Assert.Contains("[Application] OpenURL https://play.google.com/store/apps/details?id=com.Garsanix.TeenPatti", Printed);
		Assert.Contains("dialog apprequests message=Come play TeenPatti with me!", Printed);
		Commands.Run("call GUIManager.BtnLogOut");
		Device.Run(0.1f);
		Assert.True(Device.Active("fbLoginScreen"));
		Assert.Equal(new[] { 0, 0, 0, 1 }, new[] { "IsFBLogin", "isIdStored", "IsDeviceTokenStored", "IsSoundOn" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Equal("", PlayerPrefs.GetString("ScoreId"));
		Assert.Equal(1f, Main.Instance.inGameSounds[3].volume);
		Assert.True(GUIManager.Instance.inGameBtn[0].activeSelf && !GUIManager.Instance.inGameBtn[1].activeSelf);
		Commands.Run("call GUIManager.BtnSoundOn");
		Assert.Equal(new[] { 0, 0 }, new[] { PlayerPrefs.GetInt("IsSoundOn"), (int)Main.Instance.inGameSounds[0].volume });
	}
}

/// <summary>
/// Push tokens and messages, and the connectivity check.
/// </summary>
public class DeviceServiceTests : LobbyTest
{
	/// <summary>
	/// Stores a device token, sends to one user and to all, then deletes the token. A Success
	/// message shows its text in the popup and also fetches the pending invitation.
	/// </summary>
	[Fact]
	public void PushTokenMessagesAndPopup()
	{
		Device.SignIn();
		Commands.Run("send PushSample StoreDeviceId token-1");
		Assert.True(Device.Until(() => Lobby.Push("100001", "deviceTokens").Count == 1));
		Commands.Run("call PushSample.sendPushToUser 100002 hello Bob");
		Commands.Run("call PushSample.sendPushToAll hello all");
		Assert.True(Device.Until(() => Lobby.Push("100002", "messages").Values<string>().Contains("hello Bob") && Lobby.Push("100001", "messages").Values<string>().Contains("hello all")));
		Commands.Run("call PushSample.DeletDeviceToken");
		Assert.True(Device.Until(() => Lobby.Push("100001", "deviceTokens").Count == 0));
		Lobby.Invite("100002", "Bob Stone", "7");
		Commands.Run("send PushSample Success Bob invites you");
		Assert.Equal("Bob invites you", Device.Label("popUpPushMSG/lblPushMSg"));
		Assert.True(Device.Until(() => Lobby.Rows(MultiPlayerController.Instance.gridRInvitation).Count == 1));
		Commands.Run("call PushSample.BtnOk");
		Assert.False(Device.Active("popUpPushMSG"));
	}

	/// <summary>
	/// The connectivity probe logs Connected while the server runs and NotConnected once it is
	/// stopped. The server is restored in finally.
	/// </summary>
	[Fact]
	public void ChackLogsConnectedOrNotConnected()
	{
		Device.Start();
		Commands.Run("gui Chack");
		Assert.True(Device.Until(() => Printed.Contains("[Log] Connected")));
		try
		{
			Lobby.Network(false);
			Commands.Run("gui Chack");
			Assert.True(Device.Until(() => Printed.Contains("[Error] NotConnected")));
		}
		finally
		{
			Lobby.Network(true);
		}
	}
}

/// <summary>
/// Not a LobbyTest, so the console is not captured and engine exceptions are not checked.
/// </summary>
public class ScaleRectTests
{
	[Fact]
	public void ScaledRectScalesToTheScreen()
	{
		try
		{
			Commands.Run("set ScaleRect.customWidth 512");
			Commands.Run("set ScaleRect.customHeight 384");
			Commands.Run("call ScaleRect.scaledRect 100 50 200 40");
			Rect r = ScaleRect.returnRect;
			// The expected values are exactly the inputs doubled: 100 to 200, 50 to 100, 200 to
			// 400 and 40 to 80.
			Assert.Equal(new[] { 200f, 100f, 400f, 80f }, new[] { r.x, r.y, r.width, r.height });
		}
		finally
		{
			// Puts the static custom size back to 1024 by 768, so later tests see those values
			// even after a failure.
			ScaleRect.customWidth = 1024;
			ScaleRect.customHeight = 768;
		}
	}
}
