// The rules the jobs rest on, through the game's own code in the example's scene: hand ranking
// (job 15, slips 4 and 5), the minus button at the max bet (slip 6), stakes from the slider and from
// chips, invitation expiry, the order of turns and of rounds, and the chip checks.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
	// Alice signs in and takes seat 0 of a new room with Play Now; Bob's device listens to the room.
	static Peer AtTable()
	{
		Device.SignIn();
		Commands.Run("call MultiPlayerController.BtnPlayNow");
		Assert.True(Device.Until(() => !string.IsNullOrEmpty(appwarp.Instance.roomIdForInvite) && Device.Active("Tables/0/Alice@100001")));
		Peer bob = new Peer("Bob@100002");
		bob.Send("subscribeRoom", new JObject { ["roomId"] = appwarp.Instance.roomIdForInvite });
		return bob;
	}

	// Then Bob sits at seat 2 and Carol at seat 3, each shown on Alice's table in turn.
	static Peer FullTable(out Peer carol)
	{
		Peer bob = AtTable();
		bob.Sit(appwarp.Instance.roomIdForInvite, 2);
		Assert.True(Device.Until(() => Device.Active("Tables/2/Bob@100002")));
		carol = new Peer("Carol@100003");
		carol.Sit(appwarp.Instance.roomIdForInvite, 3);
		Assert.True(Device.Until(() => Device.Active("Tables/3/Carol@100003")));
		return bob;
	}

	// The values of one key in the room's chat so far.
	static List<string> Said(Peer peer, string key)
	{
		List<string> values = new List<string>();
		foreach(JObject chat in peer.Chats())
			if(chat[key] != null)
				values.Add((string)chat[key]);
		return values;
	}

	// The seat the game names as winner (1..5), once, 1.5 s after the hands were ranked.
	static int Winner(Peer peer, int before)
	{
		Assert.True(Device.Until(() => Said(peer, "WinnerNo").Count > before));
		Device.Run(0.2f);
		List<string> winners = Said(peer, "WinnerNo");
		Assert.Equal(before + 1, winners.Count);
		return int.Parse(winners[before]) + 1;
	}

	// Ranks two hands as a side show between seats 2 (accepted) and 4 (requested): 'A' or 'R' won.
	static char Rank(Peer peer, string accepted, string requested)
	{
		int before = Said(peer, "WinnerNo").Count;
		Main.Instance.playerAcceptedForSideShow = 2;
		Main.Instance.playerRequestedForSideShow = 4;
		WinnerCalculation.Instance.WinnerPlayerCalculation(new List<string>(accepted.Split(',')), new List<string>(requested.Split(',')));
		return Winner(peer, before) == 2 ? 'A' : 'R';
	}

	static string Invitation(string from, double minutes)
	{
		return new JObject { ["RoomId"] = "77", ["SenderId"] = "100002", ["ReceiverId"] = "100001", ["UserName"] = from, ["BootAmount"] = "100", ["ComponentName"] = "Invitation", ["CreateTime"] = DateTime.UtcNow.AddMinutes(minutes).ToString("o") }.ToString();
	}

	// Alice's countdown ends and she deals the first round: the cards she names, once the last has
	// left the pack.
	static string[] Dealt(Peer bob)
	{
		Assert.True(Device.Until(() => Said(bob, "Cards").Count == 1));
		string[] cards = Said(bob, "Cards")[0].Split(',');
		Vector3 pack = At(cards[8]);
		Assert.True(Device.Until(() => At(cards[8]) != pack));
		Device.Run(0.3f);
		return cards;
	}

	static List<Transform> Rows(GameObject grid)
	{
		List<Transform> rows = new List<Transform>();
		foreach(Transform row in grid.transform)
			rows.Add(row);
		return rows;
	}

	static string Text(Transform row, string child)
	{
		return row.FindChild(child).GetComponent<UILabel>().text;
	}

	static Vector3 At(string name)
	{
		return GameObject.Find(name).transform.localPosition;
	}

	// Job 15: trail > pure sequence > sequence > colour > pair > high card; equal kinds card by card.
	[Fact]
	public void HandsRankByKindThenCardByCard()
	{
		Peer bob = AtTable();
		string[,] hands =
		{
			{ "s02,h02,d02", "h14,h02,h03", "A" },	// the lowest trail beats the best pure sequence
			{ "c13,d12,h11", "s05,s04,s03", "R" },	// a pure sequence beats a sequence
			{ "c14,c09,c05", "d13,h13,s02", "A" },	// a colour beats a pair, on either side
			{ "d13,h13,s02", "c14,c09,c05", "R" },
			{ "h10,s10,c02", "h14,d12,c09", "A" },	// a pair beats a high card, on either side
			{ "h14,d12,c09", "h10,s10,c02", "R" },
			{ "h10,s10,c02", "d11,c11,h03", "R" },	// the higher pair
			{ "h10,s10,c02", "d10,c10,h05", "R" },	// the same pair: the third card
			{ "d14,d09,d03", "s14,s10,s02", "R" },	// two colours: here the second card decides
			{ "h13,d12,c09", "s14,c03,d05", "R" },	// high cards: the first card decides
			{ "h14,d12,c09", "s14,c12,d08", "A" },	// ... or the third
			{ "h14,d12,c09", "s14,c12,d09", "A" },	// equal cards: the accepting player
		};
		for(int i = 0; i < hands.GetLength(0); i++)
			Assert.True(hands[i, 2][0] == Rank(bob, hands[i, 0], hands[i, 1]), hands[i, 0] + " vs " + hands[i, 1]);
		Assert.Empty(Engine.Exceptions);
	}

	// Job 15's own test: the debug button ranks the inspector's hands, requested by seat 1 and
	// accepted by seat 2.
	[Fact]
	public void TestingButtonRanksTheInspectorHands()
	{
		Peer bob = AtTable();
		Commands.Run("gui Test");
		Assert.Equal(2, Winner(bob, 0));
	}

	// Slip 4: a colour beats only a pair or nothing, never a trail or a sequence.
	[Fact]
	public void ColourLosesToTrailAndSequences()
	{
		Peer bob = AtTable();
		Assert.Equal('R', Rank(bob, "c14,c09,c05", "s02,h02,d02"));
		Assert.Equal('A', Rank(bob, "h09,h10,h11", "d14,d12,d05"));
		Assert.Equal('A', Rank(bob, "c05,d04,h03", "s14,s09,s05"));
		Assert.Equal('R', Rank(bob, "s14,s13,s09", "c07,d08,h09"));
	}

	// Slip 5: A-2-3 as dealt in any order, in either hand, is the best sequence.
	[Fact]
	public void AceTwoThreeIsASequenceInEveryOrder()
	{
		Peer bob = AtTable();
		foreach(string order in new[] { "14,02,03", "14,03,02", "02,14,03", "03,14,02", "02,03,14", "03,02,14" })
		{
			string[] r = order.Split(',');
			Assert.True('A' == Rank(bob, "c" + r[0] + ",d" + r[1] + ",h" + r[2], "s13,c12,d11"), "mixed " + order);
			Assert.True('R' == Rank(bob, "h14,h13,h12", "s" + r[0] + ",s" + r[1] + ",s" + r[2]), "pure " + order);
		}
	}

	// Slip 6: on every seat a raise that reached the max bet is refused and can be taken back.
	[Fact]
	public void MinusTakesBackARaiseAtTheMaxBet()
	{
		Device.Start();
		MultiPlayerController.Instance.gamePlayScreen.SetActive(true);
		for(int seat = 1; seat <= 5; seat++)
		{
			AmountCalculation.Instance.SetValue(2);
			for(int i = 0; i < 7; i++)
				Commands.Run("call AmountCalculation.BtnPlus_" + seat);
			Assert.Equal("128", Device.Label("lblAmountToMove" + seat));
			Commands.Run("call AmountCalculation.BtnMinus_" + seat);
			Assert.Equal("64", Device.Label("lblAmountToMove" + seat));
		}
	}

	// Job 4: the private table's slider, step by step (from the top so each step overrides the last).
	[Fact]
	public void SliderStepsSetStakesAndTableLevel()
	{
		Device.Start();
		Commands.Run("call MultiPlayerController.BtnPrivateTable");
		int[] boots = { 2, 3, 4, 5, 6, 7, 8, 9, 10, 15, 20, 25, 30, 40, 50, 75, 100, 200, 250, 500 };
		for(int step = 19; step >= 0; step--)
		{
			GameObject.Find("popUpCreatTable/Slider").GetComponent<UISlider>().value = step / 19f;
			int boot = boots[step];
			Assert.Equal(new[] { "" + boot, "4", "" + boot * 2048, "" + boot * 128 }, new[] { Device.Label("popUpCreatTable/lblBootValue"), Device.Label("popUpCreatTable/lblBlinds"), Device.Label("popUpCreatTable/lblPotLimit"), Device.Label("popUpCreatTable/lblMaxBet") });
			Assert.Equal(step + 1, AmountCalculation.Instance.playerLavleNoForCreateTable);
		}
	}

	// Job 2: level and stakes from chips, on both sides of three level boundaries.
	[Fact]
	public void ChipsSetLevelAndStakes()
	{
		int[,] cases = { { 6, 0, 0 }, { 7, 1, 2 }, { 1024, 1, 2 }, { 1025, 2, 3 }, { 128000, 19, 250 }, { 128001, 20, 500 } };
		for(int i = 0; i < cases.GetLength(0); i++)
		{
			Device.Start("alice", new Dictionary<string, int> { ["PlayerChipes"] = cases[i, 0] });
			Commands.Run("call GUIManager.BtnPlayerInfo");
			Assert.Equal("Levle : " + cases[i, 1], Device.Label("playerInfoScreen/lblLevel"));
			Commands.Run("call GUIManager.BtnInfo");
			Assert.Equal("On this table the boot amount is " + cases[i, 2], Device.Label("infoScreen/lblBoot"));
		}
	}

	// Job 8: an invitation older than 10 minutes (either way) is not kept; stored ones that expired
	// are removed when shown and the later ones move down.
	[Fact]
	public void InvitationsExpireAfterTenMinutes()
	{
		Device.Start();
		MultiPlayerController game = MultiPlayerController.Instance;
		string[] names = { "Old1", "Old2", "Ann", "Old3", "Ben" };
		double[] ages = { -12, -15, -1, -11, -2 };
		for(int i = 0; i < 5; i++)
			PlayerPrefs.SetString("Invitation" + (i + 1), Invitation(names[i], ages[i]));
		PlayerPrefs.SetInt("InvitationCounter", 5);
		game.DisplyReceivedInvitation();
		Assert.Equal(2, PlayerPrefs.GetInt("InvitationCounter"));
		Assert.Contains("\"Ann\"", PlayerPrefs.GetString("Invitation1"));
		Assert.Contains("\"Ben\"", PlayerPrefs.GetString("Invitation2"));
		Assert.Equal(new[] { "1 Ann", "2 Ben" }, Rows(game.gridRInvitation).ConvertAll(row => row.name + " " + Text(row, "UserName")));
		Assert.True(game.scrollInvitation.activeSelf);

		game.StoreReceivedInvitationInPlayerPref(Invitation("Late", -11));
		game.StoreReceivedInvitationInPlayerPref(Invitation("Ahead", 11));
		game.StoreReceivedInvitationInPlayerPref(Invitation("Cid", -9));
		Assert.Equal(3, PlayerPrefs.GetInt("InvitationCounter"));
		Assert.Contains("\"Cid\"", PlayerPrefs.GetString("Invitation3"));
	}

	// Job 10: the turn passes to the next seat still in the round, skipping empty and packed seats
	// and wrapping round.
	[Fact]
	public void TurnPassesToTheNextSeatStillPlaying()
	{
		Peer bob = FullTable(out Peer carol);
		Dealt(bob);
		int[] from = { 0, 2, 3 };
		string[] to = { "Bob@100002", "Carol@100003", "Alice@100001" };
		for(int i = 0; i < 3; i++)
		{
			int before = Said(bob, "NextMove").Count;
			appwarp.Instance.SendMove(from[i]);
			Assert.Equal(to[i], Said(bob, "NextMove")[before]);
		}
		bob.Chat(new JObject { ["Pack"] = "3" });
		Assert.True(Device.Until(() => Device.Active("Tables/2/ProfileBGForPack")));
		int count = Said(bob, "NextMove").Count;
		appwarp.Instance.SendMove(0);
		Assert.Equal("Carol@100003", Said(bob, "NextMove")[count]);
		Assert.Empty(Engine.Exceptions);
	}

	// Job 9: a round is dealt from the seat after the last winner (the reference seat) round the
	// table, and the player there opens the betting.
	[Fact]
	public void NextRoundStartsAtTheSeatAfterTheWinner()
	{
		Peer bob = FullTable(out Peer carol);
		// Alice's countdown ends; she is the reference seat and deals from Bob's seat (1 is empty).
		string[] cards = Dealt(bob);
		Assert.Equal(new[] { At("P_3_1"), At("P_4_1"), At("P_1_1") }, new[] { At(cards[0]), At(cards[1]), At(cards[2]) });
		Assert.Empty(Said(bob, "StartFirstTime"));

		// Carol won: her device starts the next round and deals; it wraps from seat 3 to Alice.
		carol.Chat(new JObject { ["GetLiveRoomInfo"] = "1", ["WinnerPlaerNoForNewRound"] = "3" });
		Assert.True(Device.Until(() => Device.Label("Tables/0/Alice@100001") == ""));
		List<string> next = new List<string>();
		foreach(string suit in new[] { "c", "d", "h", "s" })
			for(int rank = 2; rank < 15 && next.Count < 9; rank++)
				if(Array.IndexOf(cards, suit + rank.ToString("00")) < 0)
					next.Add(suit + rank.ToString("00"));
		carol.Chat(new JObject { ["Cards"] = string.Join(",", next) });
		carol.Chat(new JObject { ["StartCardDistribution"] = "1" });
		Assert.True(Device.Until(() => Said(bob, "StartFirstTime").Count == 1));
		Assert.Equal(new[] { At("P_1_1"), At("P_3_1"), At("P_4_1") }, new[] { At(next[0]), At(next[1]), At(next[2]) });
		Assert.Empty(Engine.Exceptions);
	}

	// Jobs 10, 11, 14: a chaal costs two blinds, a show a blind unseen and two seen; short of that
	// the popup shows and nothing is paid or sent. Exactly a blind or a chaal will do.
	[Fact]
	public void BetsNeedTheirChipsAndExactlyEnoughWillDo()
	{
		Peer bob = AtTable();
		GameObject error = Main.Instance.errorNoChipes;
		string[] calls = { "Main.BtnShow_1", "Main.BtnChall_1", "Main.BtnShow_1" };
		int[] chips = { 9, 19, 19 };
		for(int i = 0; i < calls.Length; i++)
		{
			PlayerPrefs.SetInt("PlayerChipes", chips[i]);
			Main.Instance.playerCardSeen[0] = i == 2;
			Commands.Run("call " + calls[i]);
			Assert.True(error.activeSelf, calls[i]);
			Assert.Equal(chips[i], PlayerPrefs.GetInt("PlayerChipes"));
			Assert.True(Device.Until(() => !error.activeSelf));
		}
		Assert.Empty(Said(bob, "AmountToUpdate"));

		Main.Instance.playerCardSeen[0] = false;
		foreach(string call in new[] { "Main.BtnBlind_1", "Main.BtnChall_1" })
		{
			PlayerPrefs.SetInt("PlayerChipes", call.EndsWith("Blind_1") ? 10 : 20);
			Commands.Run("call " + call);
			Assert.False(error.activeSelf, call);
			Assert.Equal(0, PlayerPrefs.GetInt("PlayerChipes"));
		}
		Assert.Equal(new[] { "10", "20" }, Said(bob, "AmountToUpdate"));
	}

	// Jobs 5 and 8: a static table's Play and an invitation's Accept need three boots in chips.
	[Fact]
	public void JoiningNeedsThreeBootsInChips()
	{
		Device.SignIn();
		MultiPlayerController game = MultiPlayerController.Instance;
		PlayerPrefs.SetInt("PlayerChipes", 1499);
		Commands.Run("call MultiPlayerController.BtnPlayOnTable");
		Assert.True(Device.Until(() => Rows(game.gridRoom).Count == 3));
		Commands.Run("click btnPlay#" + (1 + Rows(game.gridRoom).FindIndex(row => Text(row, "lblBootAmount") == "500")));
		Assert.True(game.errorScreen.activeSelf);
		Assert.Equal("", game.roomIdToJoin);
		Assert.True(Device.Until(() => !game.errorScreen.activeSelf));

		PlayerPrefs.SetInt("PlayerChipes", 299);
		game.StoreReceivedInvitationInPlayerPref(Invitation("Bob", 0));
		game.DisplyReceivedInvitation();
		Commands.Run("click btnAccept");
		Assert.True(game.errorScreen.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("InvitationCounter"));
		Assert.Equal("", game.roomIdToJoin);

		PlayerPrefs.SetInt("PlayerChipes", 300);
		Commands.Run("click btnAccept");
		Assert.Equal(0, PlayerPrefs.GetInt("InvitationCounter"));
		Assert.Equal("77", game.roomIdToJoin);
		Assert.Equal(100, AmountCalculation.Instance.baseAmount);
	}
}
