// The table (jobs 9-14, 16-18): the device plays its seat through its own buttons; the other seats'
// devices are Peers that send the chat messages those devices would send.
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class TableTests
{
	/// <summary>
	/// Player names double as object names on the seats and as chat senders. Heard checks for
	/// Alice's name unless told otherwise, because the device plays as Alice. Chat messages name
	/// seats in two ways: WinnerNo, LableNo, SenderNo and WinnerPlaerNoForNewRound use the table
	/// index, while Pack, CardSeen, SideShow and the side-show results use the index plus one, as
	/// the seat's buttons and labels do.
	/// </summary>
	const string Alice = "Alice@100001", Bob = "Bob@100002", Carol = "Carol@100003";
	// Dealt in turn order from the device's seat: my trail of aces, then junk for the others.
	const string AcesForMe = "c14,c02,d14,d05,h14,h09";

	/// <summary>
	/// Alice opens a room alone and Bob sits at seat 1. Alice's device runs the countdown and
	/// deals. Card i goes to P_(2 - i % 2)_(i / 2 + 1), so i = 0 lands on P_2_1 (Bob's seat) and i
	/// = 1 on P_1_1 (Alice's): the seat after the dealer gets the first card. The pot holds two
	/// boots of 10.
	/// </summary>
	[Fact]
	public void ASecondPlayerStartsTheCountdownAndTheDealerDeals()
	{
		Device.SignIn("alice");
		Commands.Run("call MultiPlayerController.BtnPlayNow");
		// The room must show Alice as its only user before Bob sits, so that his arrival is what
		// starts the countdown.
		Assert.True(Device.Until(() => MultiPlayerController.Instance.inGameUserList.Count == 1));
		Peer bob = new Peer(Bob);
		bob.Sit(appwarp.Instance.roomIdForInvite, 1);
		Assert.True(Device.Until(() => appwarp.Instance.lableWaitIndicator.text.StartsWith("New Round will Start In ")));
		// The device broadcasts the countdown itself, so Bob's chat must carry both its first and
		// its last tick.
		Assert.True(Heard(bob, "WaitTimer", "9") && Heard(bob, "WaitTimer", "1"));
		Assert.True(Heard(bob, "StartCardDistribution", "1"));
		// First throws if no Cards message arrived, which also fails the test.
		string[] cards = ((string)bob.Chats().First(c => c["Cards"] != null)["Cards"]).Split(',');
		// Three cards each, the seat after the dealer's first; the boots in the pot.
		Assert.True(Device.Until(() => Enumerable.Range(0, 6).All(i => GameObject.Find(cards[i]).transform.localPosition == GameObject.Find("P_" + (2 - i % 2) + "_" + (i / 2 + 1)).transform.localPosition)));
		Assert.True(Device.Until(() => Device.Label("lblTotalAmount") == "$ 20"));
		Assert.Equal(4990, PlayerPrefs.GetInt("PlayerChipes"));
		// Bob's device opens the first turn, and the ring must light on his seat 1 and not on the
		// dealer's seat 0.
		bob.Chat(new JObject { ["StartFirstTime"] = "StartFirstTime" });
		Assert.True(Device.Until(() => Ring(1)));
		Assert.False(Ring(0));
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// The device sits at seat 1, whose controls carry the suffix 2. After the blind the pot is 20
	/// + 20 = 40 and the chips are 4990 - 20 = 4970.
	/// </summary>
	[Fact]
	public void BetsGoToThePotOnEveryDeviceAndTheTurnPasses()
	{
		Peer bob = Round(1, AcesForMe)[0];
		Assert.True(Ring(1) && Device.Active("BlindScrren2"));
		// At the start of a turn only plus takes a touch; each then switches itself off and the other on.
		Commands.Run("click BlindScrren2/btnMinus");
		Assert.Equal("10", Device.Label("lblAmountToMove2"));
		// Traced: minus is ignored (10), plus gives 20, the second plus is ignored (still 20),
		// minus gives 10, plus gives 20 again.
		Commands.Run("click BlindScrren2/btnPlus");
		Commands.Run("click BlindScrren2/btnPlus");
		Assert.Equal("20", Device.Label("lblAmountToMove2"));
		Commands.Run("click BlindScrren2/btnMinus");
		Assert.Equal("10", Device.Label("lblAmountToMove2"));
		Commands.Run("click BlindScrren2/btnPlus");
		Assert.Equal("20", Device.Label("lblAmountToMove2"));
		Commands.Run("call Main.BtnBlind_2");
		Assert.True(Heard(bob, "AmountToUpdate", "20"));
		Assert.True(Heard(bob, "NextMove", Bob));
		Assert.True(Device.Until(() => Ring(0) && !Ring(1) && Device.Label("lblTotalAmount") == "$ 40"));
		Assert.Equal(4970, PlayerPrefs.GetInt("PlayerChipes"));
		// LableNo 0 puts Bob's 40 on his seat 0, and TotalAmount replaces the pot shown rather
		// than adding to it.
		bob.Chat(new JObject { ["LableNo"] = "0", ["AmountToUpdate"] = "40", ["BlindAmount"] = "40", ["ChallAmount"] = "80", ["TotalAmount"] = "80" });
		Assert.True(Device.Until(() => Device.Label("lblTotalAmount") == "$ 80"));
		Assert.Equal("$ 40", Device.Label("Tables/0/" + Bob));
		bob.Chat(new JObject { ["NextMove"] = Alice });
		Assert.True(Device.Until(() => Ring(1)));
		// Alice's cards are still unseen, so her next stake is Bob's BlindAmount of 40 and not his
		// ChaalAmount of 80.
		Assert.Equal("40", Device.Label("lblAmountToMove2"));
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// The idle limit lies between 14 s and 15.5 s into the turn. On packing, the device itself
	/// sends Pack with its seat number 2 and passes the turn to Bob.
	/// </summary>
	[Fact]
	public void AnIdleTurnPacksItselfAfterFifteenSeconds()
	{
		Peer bob = Round(1, AcesForMe)[0];
		Device.Run(14f);
		Assert.Equal("Blind", Device.Label("lblUserName2"));
		Device.Run(1.5f);
		Assert.Equal("Pack", Device.Label("lblUserName2"));
		Assert.True(Heard(bob, "Pack", "2"));
		Assert.True(Heard(bob, "NextMove", Bob));
	}

	/// <summary>
	/// Each pass of the loop is one blind by Alice and a turn handed back by Bob. The cards must
	/// stay unseen before every blind, so they are seen only after the fourth one.
	/// </summary>
	[Fact]
	public void AfterFourBlindsTheCardsAreSeen()
	{
		Peer bob = Round(1, AcesForMe)[0];
		for(int blind = 1; blind <= 4; blind++)
		{
			Assert.False(Main.Instance.playerCardSeen[1]);
			Commands.Run("call Main.BtnBlind_2");
			Assert.True(Device.Until(() => MultiPlayerController.Instance.nextMoveToStart == Bob));
			bob.Chat(new JObject { ["NextMove"] = Alice });
			Assert.True(Device.Until(() => MultiPlayerController.Instance.nextMoveToStart == Alice));
		}
		Assert.True(Heard(bob, "CardSeen", "2"));
		// Once seen, the chaal controls replace the blind controls on the device's seat.
		Assert.True(Device.Active("ChaalScrren2") && !Device.Active("BlindScrren2"));
	}

	/// <summary>
	/// Round leaves the blind at 10, so 5 chips fall short of both the blind and the smallest tip.
	/// </summary>
	[Fact]
	public void ShortChipsRefuseABetAndATip()
	{
		Peer bob = Round(1, AcesForMe)[0];
		PlayerPrefs.SetInt("PlayerChipes", 5);
		Commands.Run("call Main.BtnBlind_2");
		Assert.True(Device.Active("errorNoChipes"));
		Assert.True(Device.Until(() => !Device.Active("errorNoChipes")));
		Commands.Run("call GUIManager.BtnDealer");
		Commands.Run("call GUIManager.BtnTipsSend");
		Assert.True(Device.Active("errorNoChipes"));
		Device.Run(1f);
		// Waiting 1 s gives any stray bet or tip message time to reach Bob before the check.
		Assert.DoesNotContain(bob.Chats(), c => c["AmountToUpdate"] != null || c["TipsAmount"] != null);
		Assert.Equal(5, PlayerPrefs.GetInt("PlayerChipes"));
		// The pot still holds only the two boots.
		Assert.Equal("$ 20", Device.Label("lblTotalAmount"));
	}

	/// <summary>
	/// Round deals round the table from the device, so Alice holds c14, d14 and h14 while c02 is
	/// Bob's and must keep its sprite. A chaal seen costs two blinds, 20.
	/// </summary>
	[Fact]
	public void SeeingMyCardsShowsTheirFacesAndTurnsBlindToChaal()
	{
		Peer bob = Round(1, AcesForMe)[0];
		Commands.Run("call Main.BtnCardSeen2");
		foreach(string card in new[] { "c14", "d14", "h14" })
			Assert.True(!Sprite(card) && Sprite(card.ToUpper()));
		Assert.True(Sprite("c02"));
		Assert.True(Device.Active("ChaalScrren2") && !Device.Active("BlindScrren2") && !Device.Active("BtnSeeCard2"));
		Commands.Run("call Main.BtnChall_2");
		Assert.True(Heard(bob, "CardSeen", "2"));
		Assert.True(Heard(bob, "AmountToUpdate", "20"));
		Assert.True(Device.Until(() => Device.Label("lblUserName2") == "Card Seen" && Device.Label("lblTotalAmount") == "$ 40"));
	}

	/// <summary>
	/// Bob's WinnerNo 0 is a table index: it lights spriteWonPlayer1 and moves the pot label under
	/// the object named 0. Alice's chips stay at 4990 after the boot.
	/// </summary>
	[Fact]
	public void PackingHandsTheRoundToTheLastPlayer()
	{
		Peer bob = Round(1, AcesForMe)[0];
		Commands.Run("call Main.BtnPack_2");
		Assert.True(Heard(bob, "Pack", "2"));
		Assert.True(Heard(bob, "NextMove", Bob));
		Assert.True(!Sprite("c14") && !Sprite("C14") && Device.Active("Tables/1/ProfileBGForPack"));
		// Bob, alone, wins on his turn.
		bob.Chat(new JObject { ["WinnerNo"] = "0" });
		Assert.True(Device.Until(() => Device.Active("spriteWonPlayer1")));
		Assert.Equal("0", Main.Instance.lblTotalAmount.transform.parent.name);
		Assert.True(Device.Until(() => Device.Active("spriteTAJ1")));
		Assert.Equal(4990, PlayerPrefs.GetInt("PlayerChipes"));
	}

	// Taking a player off the table in a round packs their hand: Carol, at seat 2, holds c02, d05, h09.
	[Fact]
	public void TakingAPlayerOffTheTablePacksTheirHand()
	{
		// Nine cards go three times round in turn order from seat 1: Alice gets positions 0, 3 and
		// 6, Carol 1, 4 and 7, and Bob 2, 5 and 8.
		Round(1, "c14,c02,s03,d14,d05,s07,h14,h09,c11", 2);
		// BtnPlayer_3 acts on Carol's seat 2. Her isPlayerInTable key is likewise "3".
		Commands.Run("call Main.BtnPlayer_3");
		Assert.Equal("Pack", Device.Label("lblUserName3"));
		Assert.True(!Sprite("c02") && !Sprite("d05") && Device.Active("Tables/2/ProfileBGForPack"));
		Assert.False(Main.Instance.isPlayerInTable["3"]);
	}

	/// <summary>
	/// Alice blinds 10 (4990 to 4980) and the pot reaches 30. When Bob packs and hands back the
	/// turn, Alice is the only one left, and her device announces herself by her table index 1.
	/// </summary>
	[Fact]
	public void WhenTheOthersPackMyTurnWinsThePot()
	{
		Peer bob = Round(1, AcesForMe)[0];
		Commands.Run("call Main.BtnBlind_2");
		Assert.True(Device.Until(() => MultiPlayerController.Instance.nextMoveToStart == Bob));
		bob.Chat(new JObject { ["Pack"] = "1" });
		bob.Chat(new JObject { ["NextMove"] = Alice });
		// The expected win is 28, the 28.5 left after 5 % with the half dropped, so both the
		// device and the chip server end at 5008.
		Assert.True(Heard(bob, "WinnerNo", "1"));
		// 30 in the pot, less 5 %.
		Assert.True(Device.Until(() => PlayerPrefs.GetInt("PlayerChipes") == 4980 + 28 && ServerChips() == 5008));
		Assert.True(Device.Active("spriteWonPlayer2") && Device.Active("Tables/0/ProfileBGForPack"));
	}

	/// <summary>
	/// Alice's trail of aces beats Carol's c02, d05, h09, so Alice (seat number 2) wins and Carol
	/// (seat number 3) loses. After the side show the turn goes on to Bob.
	/// </summary>
	[Fact]
	public void AnAcceptedSideShowPacksTheLoser()
	{
		List<Peer> peers = CarolAsksMeForASideShow();
		Commands.Run("call Main.BtnSideShowAccept_2");
		Assert.True(Heard(peers[1], "WinnerNoForSideShow", "2"));
		Assert.Equal("3", (string)peers[1].Chats().First(c => c["WinnerNoForSideShow"] != null)["LosserNoForSideShow"]);
		Assert.True(Heard(peers[0], "NextMove", Bob));
		Assert.True(Device.Until(() => Device.Label("lblSideShow") == "Alice\t won side show..."));
		Assert.True(Device.Active("Tables/2/ProfileBGForPack") && !Sprite("c02") && !Device.Active("SlideShowScreen2"));
		Assert.False(Main.Instance.isPlayerInTable["3"]);
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// Declining sends no side-show result, only the turn to Bob. The side-show button then appears
	/// once Bob has also seen and handed the turn back.
	/// </summary>
	[Fact]
	public void ADeclinedSideShowPassesTheTurnAndMyOwnRequestReachesTheTable()
	{
		List<Peer> peers = CarolAsksMeForASideShow();
		Commands.Run("call Main.BtnSideShowDecline_2");
		Assert.True(Heard(peers[0], "NextMove", Bob));
		Assert.False(Device.Active("SlideShowScreen2"));
		Assert.DoesNotContain(peers[0].Chats(), c => c["WinnerNoForSideShow"] != null);
		// Bob has seen too and passes the turn: I may ask him.
		peers[0].Chat(new JObject { ["CardSeen"] = "1" });
		peers[0].Chat(new JObject { ["NextMove"] = Alice });
		Assert.True(Device.Until(() => Device.Active("btnSlideShow2")));
		Commands.Run("call Main.BtnSideShow_2");
		Assert.True(Heard(peers[0], "SideShow", "2"));
		// Asking for a side show hides the chaal controls.
		Assert.False(Device.Active("ChaalScrren2"));
	}

	/// <summary>
	/// With only Bob and Alice left, a show ranks the two hands at once and Alice's trail wins. The
	/// pot of 30, less 5 %, pays 28. After the win display, Alice's device clears the pot and
	/// begins the next countdown, and the table background switches from TableBG1 to TableBG2.
	/// </summary>
	[Fact]
	public void AShowWithTwoLeftPaysTheWinnerAndStartsTheNextRound()
	{
		Peer bob = Round(1, AcesForMe)[0];
		Assert.True(Device.Active("btnShow2"));
		Commands.Run("call Main.BtnShow_2");
		Assert.True(Heard(bob, "DisplayCarsForShow1", "2"));
		Assert.True(Heard(bob, "WinnerNo", "1"));
		Assert.True(Device.Until(() => !Sprite("c02") && Device.Active("spriteWonPlayer2")));
		Assert.True(Device.Active("MainBG/TableBG1"));
		// 30 in the pot, less 5 %, saved on the chip server; the biggest win so far wears the crown.
		Assert.True(Device.Until(() => PlayerPrefs.GetInt("PlayerChipes") == 4980 + 28 && ServerChips() == 5008));
		Assert.True(Device.Active("spriteTAJ2"));
		Assert.True(Device.Until(() => !Device.Active("spriteWonPlayer2")));
		Assert.Equal(string.Empty, Device.Label("lblTotalAmount"));
		Assert.True(Device.Active("MainBG/TableBG2") && !Device.Active("MainBG/TableBG1"));
		Assert.True(Heard(bob, "WaitTimer", "9"));
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// Bob leaves on his turn. His seat 0 goes back to the invite state, Alice alone collects 28,
	/// and the cards go back to (0, 75, 0). Escape then asks before leaving, and the room must end
	/// with no users on the server.
	/// </summary>
	[Fact]
	public void WhenTheOtherLeavesILeftAloneWinAndEscapeTakesMeBackToTheLobby()
	{
		Peer bob = Round(1, AcesForMe)[0];
		Commands.Run("call Main.BtnBlind_2");
		Assert.True(Device.Until(() => MultiPlayerController.Instance.nextMoveToStart == Bob));
		string room = appwarp.Instance.roomIdForInvite;
		bob.Send("leaveRoom", new JObject { ["roomId"] = room });
		Assert.True(Device.Until(() => Device.Active("Tables/0/btnInvite") && Device.Active("Tables/0/lblAmount")));
		Assert.Equal(string.Empty, Device.Label("lblUserName1"));
		Assert.True(Device.Until(() => Device.Active("spriteWonPlayer2") && PlayerPrefs.GetInt("PlayerChipes") == 4980 + 28));
		Assert.True(Device.Until(() => Main.Instance.lblTotalAmount.text == string.Empty && GameObject.Find("c14").transform.localPosition == new Vector3(0, 75, 0)));
		Commands.Run("key Escape");
		Assert.True(Device.Until(() => Device.Active("popUpBackToLobby")));
		Commands.Run("call GUIManager.BtnBackToLobby");
		Assert.True(Device.Until(() => Device.Active("optionScreen") && !Device.Active("gamePlayScreen")));
		Assert.True(Device.Until(() => !bob.Send("getLiveRoomInfo", new JObject { ["roomId"] = room })["users"].Any()));
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// Alice's blind hands the turn to Carol. When Carol leaves with that turn pending, Alice's
	/// device sends the NextMove to Bob itself.
	/// </summary>
	[Fact]
	public void ThePendingTurnOfAPlayerWhoLeavesPassesOn()
	{
		List<Peer> peers = Round(1, "c14,c02,s03,d14,d05,s07,h14,h09,c11", 2);
		Commands.Run("call Main.BtnBlind_2");
		Assert.True(Heard(peers[1], "NextMove", Carol));
		peers[1].Send("leaveRoom", new JObject { ["roomId"] = appwarp.Instance.roomIdForInvite });
		Assert.True(Heard(peers[0], "NextMove", Bob));
		Assert.True(Device.Active("Tables/2/btnInvite"));
	}

	// Slip 3: the winner at seat 0 leaves between rounds; the next occupied seat, 2, is mine.
	[Fact]
	public void ADepartedWinnersRolePassesToTheNextOccupiedSeat()
	{
		List<Peer> peers = Round(2, "c14,c02,s03,d14,d05,s07,h14,h09,c11", 3);
		peers[0].Chat(new JObject { ["WinnerNo"] = "0" });
		Assert.True(Device.Until(() => Device.Active("spriteWonPlayer1")));
		peers[0].Send("leaveRoom", new JObject { ["roomId"] = appwarp.Instance.roomIdForInvite });
		// Alice's device names her own table index 2 as the next round's reference seat.
		Assert.True(Heard(peers[1], "WinnerPlaerNoForNewRound", "2"));
	}

	// Slip 2: players in join order Bob, me, Carol sit at 0, 2, 3; a new round clears each seat's bet.
	[Fact]
	public void ANewRoundClearsTheAmountOfEverySeat()
	{
		// Bob at 0 is the dealer, so Alice at 2 and Carol at 3 each carry a boot of 10 on their
		// seats. Bob's win and his new-round message must clear both amounts.
		List<Peer> peers = Round(2, "c14,c02,s03,d14,d05,s07,h14,h09,c11", 3);
		Assert.Equal("$ 10", Device.Label("Tables/3/" + Carol));
		peers[0].Chat(new JObject { ["WinnerNo"] = "0" });
		Assert.True(Device.Until(() => Device.Active("spriteWonPlayer1")));
		peers[0].Chat(new JObject { ["GetLiveRoomInfo"] = "1", ["WinnerPlaerNoForNewRound"] = "0" });
		Assert.True(Device.Until(() => Device.Label("Tables/3/" + Carol) == string.Empty));
		Assert.Equal(string.Empty, Device.Label("Tables/2/" + Alice));
	}

	[Fact]
	public void ChatGoesToTheTableAndShowsOnTheSendersSeat()
	{
		Peer bob = Round(1, AcesForMe)[0];
		Commands.Run("call Main.BtnBlind_2");
		Commands.Run("call GUIManager.BtnChat");
		Commands.Run("type lblChatInputMsg good luck");
		Commands.Run("call GUIManager.BtnSendChat");
		Assert.False(Device.Active("chatScreen"));
		Assert.True(Heard(bob, "ChatMessage", "good luck"));
		// SenderNo is the device's table index 1, and the message shows on Tables/1.
		Assert.Equal("1", (string)bob.Chats().First(c => c["ChatMessage"] != null)["SenderNo"]);
		Assert.True(Device.Until(() => Device.Label("Tables/1/lblChat") == "good luck"));
		bob.Chat(new JObject { ["ChatMessage"] = "thanks", ["SenderNo"] = "0" });
		Assert.True(Device.Until(() => Device.Label("Tables/0/lblChat") == "thanks"));
		// The chat bubble on Bob's seat must empty again by itself.
		Assert.True(Device.Until(() => Device.Label("Tables/0/lblChat") == string.Empty));
	}

	/// <summary>
	/// After the blind the chips are 4980. Two pluses and a minus set a tip of $20, which is taken
	/// from the device's chips and from the chip server (4960). Bob's later tip of 10 raises the
	/// dealer's total to $30 and shows on his seat 0.
	/// </summary>
	[Fact]
	public void ATipForTheDealerCostsChipsAndShowsOnEveryDevice()
	{
		Peer bob = Round(1, AcesForMe)[0];
		Commands.Run("call Main.BtnBlind_2");
		Assert.True(Device.Until(() => FBHandler.Instance.lblPlayerChipes.text == "$ 4980"));
		Commands.Run("call GUIManager.BtnDealer");
		Commands.Run("call GUIManager.BtnPlusTips");
		Commands.Run("call GUIManager.BtnPlusTips");
		Commands.Run("call GUIManager.BtnMinusTips");
		Assert.Equal("$20", Device.Label("tipsScreen/lblTipsAmount"));
		Commands.Run("call GUIManager.BtnTipsSend");
		Assert.Equal(4960, PlayerPrefs.GetInt("PlayerChipes"));
		Assert.Equal("$ 4960", Device.Label("Tables/1/" + Alice));
		Assert.True(Device.Until(() => ServerChips() == 4960));
		Assert.True(Heard(bob, "TipsAmount", "20"));
		Assert.Equal("1", (string)bob.Chats().First(c => c["TipsAmount"] != null)["LableNo"]);
		Assert.True(Device.Until(() => !Device.Active("tipsScreen") && Device.Label("MainBG/lblTipsTotal") == "$20"));
		bob.Chat(new JObject { ["TipsAmount"] = "10", ["LableNo"] = "0" });
		Assert.True(Device.Until(() => Device.Label("MainBG/lblTipsTotal") == "$30" && Device.Label("lblTipsToMove1") == "$ 10"));
	}

	// Three at the table: Bob 0, me 1, Carol 2. I see and chaal; Carol sees and asks me for a side show.
	static List<Peer> CarolAsksMeForASideShow()
	{
		// Alice sees and chaals, which passes the turn to Carol. Carol then sends CardSeen and
		// SideShow with her seat number 3.
		List<Peer> peers = Round(1, "c14,c02,s03,d14,d05,s07,h14,h09,c11", 2);
		Commands.Run("call Main.BtnCardSeen2");
		Commands.Run("call Main.BtnChall_2");
		Assert.True(Heard(peers[1], "NextMove", Carol));
		peers[1].Chat(new JObject { ["CardSeen"] = "3" });
		peers[1].Chat(new JObject { ["SideShow"] = "3" });
		Assert.True(Device.Until(() => Device.Active("SlideShowScreen2")));
		Assert.Equal("Carol Reuest For Side Show To Alice", Device.Label("lblSideShow"));
		return peers;
	}

	// Bob's public table with Bob at seat 0, the device joining it by Play Now and the seat picker
	// at `seat`, then the others (Carol, ...) at theirs. Bob's countdown ends as his device would end
	// it, he deals `cards` in dealing order, and the device, first after the dealer, has the turn.
	static List<Peer> Round(int seat, string cards, params int[] others)
	{
		// The device signs in as Alice, and Bob's room is created directly on the server with Bob
		// at seat 0. The room properties carry the device's own table level.
		Device.SignIn("alice");
		Peer bob = new Peer(Bob);
		JObject properties = new JObject { ["TableMode"] = "Public", ["TableState"] = "Empty", ["TableLavle"] = "" + AmountCalculation.Instance.playerLavleNo };
		string room = (string)bob.Send("createRoom", new JObject { ["name"] = Bob, ["owner"] = Bob, ["maxUsers"] = 5, ["properties"] = properties })["room"]["id"];
		bob.Sit(room, 0);
		Commands.Run("call MultiPlayerController.BtnPlayNow");
		Assert.True(Device.Until(() => Device.Active("Tables/" + seat + "/btnJoin")));
		Commands.Run("click Tables/" + seat + "/btnJoin");
		// The wait is for two users in the game, Bob and Alice.
		Assert.True(Device.Until(() => MultiPlayerController.Instance.inGameUserList.Count == 2));
		List<Peer> peers = new List<Peer> { bob };
		string[] names = { Carol, "Dave@100004", "Erin@100005" };
		for(int i = 0; i < others.Length; i++)
		{
			peers.Add(new Peer(names[i]));
			peers[i + 1].Sit(room, others[i]);
			// Device.Until runs the check before the loop moves on, so the lambda reads the
			// current i.
			Assert.True(Device.Until(() => Device.Active("Tables/" + others[i] + "/" + names[i])));
		}
		// Bob declares seat 0 the reference seat of a new round, and the device must then count
		// its own seat, keyed by seat + 1, as in play.
		bob.Chat(new JObject { ["GetLiveRoomInfo"] = "1", ["WinnerPlaerNoForNewRound"] = "0" });
		Assert.True(Device.Until(() => Main.Instance.isPlayerInTable["" + (seat + 1)]));
		bob.Chat(new JObject { ["Cards"] = cards });
		bob.Chat(new JObject { ["StartCardDistribution"] = "1" });
		// Alice is the first seat after the dealer, so the device must hold the turn.
		Assert.True(Device.Until(() => MultiPlayerController.Instance.nextMoveToStart == Alice));
		// The chip server has answered for the boot (a late answer would set the chips back).
		Assert.True(Device.Until(() => FBHandler.Instance.lblPlayerChipes.text == "$ " + PlayerPrefs.GetInt("PlayerChipes")));
		Assert.Empty(Engine.Exceptions);
		return peers;
	}

	// Whether the peer heard that message (key: value) from that sender, waiting for it.
	static bool Heard(Peer peer, string key, string value, string sender = Alice)
	{
		// Chats() is called for its side effect of refreshing Events. A match needs the chat type,
		// the sender and the key's value in the parsed message. The result is whatever
		// Device.Until returns once it stops waiting.
		return Device.Until(() =>
		{
			peer.Chats();
			return peer.Events.Any(e => (string)e["type"] == "chat" && (string)e["sender"] == sender && (string)JObject.Parse((string)e["message"])[key] == value);
		});
	}

	static bool Sprite(string name)
	{
		// GameObject.Find returns null for a missing name, so the lookup then throws and fails the
		// test instead of returning false.
		return GameObject.Find(name).GetComponent<UISprite>().enabled;
	}

	// The device's chips on the chip server.
	static int ServerChips()
	{
		// The request goes through the device's proxy and reads the token of the first Data entry
		// for Alice's id, blocking on Result.
		using(HttpClient http = new HttpClient(new HttpClientHandler { Proxy = new WebProxy(Device.Proxy), UseProxy = true }))
			return (int)JObject.Parse(http.GetStringAsync("http://chipserver.example/teenpatti/amount.php?fb_id=100001").Result)["Data"][0]["token"];
	}

	// The turn ring of that seat is on.
	static bool Ring(int seat)
	{
		// The turn ring counts as on when the seat's ProfileBGForTurn sprite is enabled.
		return GameObject.Find("Tables/" + seat + "/ProfileBGForTurn").GetComponent<UISprite>().enabled;
	}
}
