/*
 * Runs one client's view of a five-seat, three-card betting round: the deal, each seat's cards and
 * bets, blind or seen state, and the turn, show, side-show, pack and reset screens. Seats are keys
 * "1" to "5" in isPlayerInTable, cardPlayer_1..5 and playerRequestedForSideShow, but indexes 0 to
 * 4 in the UI lists, playerCardSeen, myTableNo and "Tables/N". SetPlayerTurn lays out card slots.
 * The client seated at wonPlayerNo picks and sends the cards, and the others load them through
 * SetCardsForPlayer. StartCardDistribution then animates the deal and SapretCardForPlayer splits
 * it per seat. Moves go out through appwarp.Instance, and BtnPlayForMulti, DesableLblTotalAmount
 * and Reset end the round.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// Singleton MonoBehaviour that other components reach through Main.Instance. All of its per-seat
/// state lives in parallel lists and fields, so a change for one seat usually has to be repeated in
/// five places.
/// </summary>
public class Main : MonoBehaviour
{
	/// <summary>
	/// Set in Awake. If several instances exist, the last one to wake wins.
	/// </summary>
	public static Main Instance;
	public GameObject gamePlayScreen;
	/// <summary>
	/// Popup shown by every bet, chaal and show button when PlayerPrefs "PlayerChipes" is below the
	/// cost. DisableErrorPopUp fades it out and hides it again.
	/// </summary>
	public GameObject errorNoChipes;
	public UILabel lblTotalAmount;
	//---------- Variable ------------//
	//List of AudioSource
	public List<AudioSource> inGameSounds = new List<AudioSource>();

	/// <summary>
	/// Deal targets in deal order, rebuilt by Player_N_Start in three passes with each seated seat
	/// once per pass. With seats 2, 3 and 5 starting at seat 2 it holds 2,3,5,2,3,5,2,3,5 slot
	/// positions, so entry k is the slot for dealt card k.
	/// </summary>
	private List<Vector3> cardPos = new List<Vector3>();
	/// <summary>
	/// Card names appended by CardDistribute in deal order. SapretCardForPlayer indexes it from 0,
	/// so it must be empty before a deal; only Reset and ResetForLeftPlayer2 clear it.
	/// </summary>
	private List<string> cardAllPlayer = new List<string>();

	/// <summary>
	/// Three slot positions per seat, read from the P_&lt;seat&gt;_1..3 objects in Start or
	/// replaced by ResetCardPosition. Only indexes 0 to 2 are used.
	/// </summary>
	private List<Vector3> player_1_Pos = new List<Vector3>();
	private List<Vector3> player_2_Pos = new List<Vector3>();
	private List<Vector3> player_3_Pos = new List<Vector3>();
	private List<Vector3> player_4_Pos = new List<Vector3>();
	private List<Vector3> player_5_Pos = new List<Vector3>();

	/// <summary>
	/// Card object names held by each seat. A count of 0 is read everywhere as "this seat is out of
	/// the round"; packing, losing a side show and leaving all clear the list.
	/// </summary>
	private List<string> cardPlayer_1 = new List<string>();
	private List<string> cardPlayer_2 = new List<string>();
	private List<string> cardPlayer_3 = new List<string>();
	private List<string> cardPlayer_4 = new List<string>();
	private List<string> cardPlayer_5 = new List<string>();

	/// <summary>
	/// Per-seat buttons and screens below, indexed 0 to 4 for seats 1 to 5. They are filled in
	/// Start from scene names.
	/// </summary>
	private List<GameObject> btnSeeCard = new List<GameObject>();
	private List<GameObject> btnSideShow = new List<GameObject>();
	private List<GameObject> btnShow = new List<GameObject>();

	private List<GameObject> screenChaal = new List<GameObject>();
	private List<GameObject> screenBlind = new List<GameObject>();
	private List<GameObject> spriteWonPlayer = new List<GameObject>();
	private List<GameObject> screenSideSlow = new List<GameObject>();
	private List<GameObject> spriteTaz = new List<GameObject>();
	private List<GameObject> spritePackBG = new List<GameObject>();

	/// <summary>
	/// Labels that carry each seat's bet toward lblAmountPos. UpdateTotalAmount parses their text
	/// back into the pot, so their text must stay a plain integer.
	/// </summary>
	public List<GameObject> lblAmount = new List<GameObject>();
	private List<UILabel> lblStatus = new List<UILabel>();
	/// <summary>
	/// Per-table info labels. The GameObject name, up to its first '@', is used as the player's
	/// display name in side-show messages, so those names must contain '@'.
	/// </summary>
	private List<UILabel> lblAmountForInfo = new List<UILabel>();
	private UILabel lblSideShow;
	private List<UILabel> lblChat = new List<UILabel>();

	/// <summary>
	/// Running pot, built up by UpdateTotalAmount from the bet labels and paid out in
	/// DesableLblTotalAmount.
	/// </summary>
	public int totalAmountInGame;
	/// <summary>
	/// Cursor into cardsForPlayer and cardPos for the repeating deal callback.
	/// </summary>
	private int cardCount;
	/// <summary>
	/// Number of seats dealt in, set by Player_N_Start as the cardPos count divided by 3.
	/// BtnPack_N, LosserPlayer and LeftUser decrement it, and the value 2 enables the show button.
	/// </summary>
	private int noOfPlayer;
	private int playerTurn;
	/// <summary>
	/// Blind turns counted on this client across all seats. A fifth blind turn forces the cards to
	/// be seen. Any BtnCardSeen call and each round reset set it back to 0.
	/// </summary>
	private int playWithBlind;
	/// <summary>
	/// Seen state per seat index 0 to 4. It decides chaal versus blind cost, the show button and
	/// the side-show targets.
	/// </summary>
	public List<bool> playerCardSeen = new List<bool>();
	/// <summary>
	/// Both hold 1-based seat numbers. BtnShow_N also reuses them to record the two seats compared
	/// in a show.
	/// </summary>
	public int playerRequestedForSideShow, playerAcceptedForSideShow;

	private Vector3 posTotalAmount;
	/// <summary>
	/// True from SapretCardForPlayer (or SetTotalAmountForNewPlayer) until BtnPlayForMulti. That
	/// check lets BtnPlayForMulti run only once per round.
	/// </summary>
	public bool isGameRunning;
	private GameObject spriteSideShow;

	/// <summary>
	/// The undealt deck. PickCardsFromPack removes cards from it, and ResetCard refills it to 52
	/// objects.
	/// </summary>
	private List<GameObject> allCards = new List<GameObject>();
	private List<GameObject> inGamePlayer = new List<GameObject>();

	/// <summary>
	/// 1-based seat numbers in deal order from the starting seat. SapretCardForPlayer uses position
	/// i in this list to find that seat's cards.
	/// </summary>
	private List<int> currentPlayers = new List<int>();
	/// <summary>
	/// Last pot recorded per seat index. Together with topWonAmount it decides which seat shows the
	/// spriteTaz marker.
	/// </summary>
	private List<int> playerWonAmount = new List<int>();
	private int topWonAmount;
	/// <summary>
	/// Seat presence keyed "1" to "5", all false after Start. The key is the index plus one, so
	/// lookups write string.Empty + (index + 1).
	/// </summary>
	public Dictionary<string, bool> isPlayerInTable = new Dictionary<string, bool>();

	/// <summary>
	/// Set and cleared within a single ResetCard call. It only stops re-entry while that call is
	/// running.
	/// </summary>
	private bool isResingCards;

	/// <summary>
	/// End points of each seat's bet-label tween in LableMove. Start and ResetForLeftPlayer2 write
	/// the same defaults, and ResetLblPosition overrides them.
	/// </summary>
	private Vector3[] lblAmountPos = new Vector3[5];

	/// <summary>
	/// Set when a left-user reset is requested and cleared in ResetForLeftPlayer2. It stays true if
	/// ResetForLeftPlayer only sends the move.
	/// </summary>
	public bool isResetForLeftUser;
	//---------- Variable ------------//

	void Awake()
	{
		// Stored in Awake so that other components' Start methods can already use Main.Instance.
		Instance = this;
	}

	void Start()
	{
		// GameObject.Find returns only active objects, so every object named here must be active
		// in the scene at Start. Each one is looked up before it is deactivated.
		lblSideShow = GameObject.Find("lblSideShow").GetComponent<UILabel>();
		spriteSideShow = GameObject.Find("spriteSideShow");
		lblTotalAmount = GameObject.Find("lblTotalAmount").GetComponent<UILabel>();
		lblSideShow.text = string.Empty;
		spriteSideShow.SetActive(false);
		// Builds the deck as 13 two-digit numbers, 02 to 14, under each of four letter prefixes,
		// giving 52 objects. ResetCard repeats the same loop.
		for (int i = 2; i < 15; i++)
		{
			allCards.Add(GameObject.Find("c" + i.ToString("00")));
			allCards.Add(GameObject.Find("d" + i.ToString("00")));
			allCards.Add(GameObject.Find("h" + i.ToString("00")));
			allCards.Add(GameObject.Find("s" + i.ToString("00")));
		}
		// Reads three slot positions for each of the five seats from objects named
		// P_<seat>_<slot>.
		for (int i = 1; i < 4; i++)
		{
			player_1_Pos.Add(GameObject.Find("P_1_" + i).transform.localPosition);
			player_2_Pos.Add(GameObject.Find("P_2_" + i).transform.localPosition);
			player_3_Pos.Add(GameObject.Find("P_3_" + i).transform.localPosition);
			player_4_Pos.Add(GameObject.Find("P_4_" + i).transform.localPosition);
			player_5_Pos.Add(GameObject.Find("P_5_" + i).transform.localPosition);
		}
		// Seat i maps to list index i - 1 and to table object "Tables/(i - 1)". Each control is
		// found while still active and then hidden.
		for (int i = 1; i < 6; i++)
		{
			btnSeeCard.Add(GameObject.Find("BtnSeeCard" + i));
			btnSeeCard[i - 1].SetActive(false);
			btnSideShow.Add(GameObject.Find("btnSlideShow" + i));
			btnSideShow[i - 1].SetActive(false);
			btnShow.Add(GameObject.Find("btnShow" + i));
			btnShow[i - 1].SetActive(false);
			screenBlind.Add(GameObject.Find("BlindScrren" + i));
			screenChaal.Add(GameObject.Find("ChaalScrren" + i));
			screenBlind[i - 1].SetActive(false);
			screenChaal[i - 1].SetActive(false);
			screenSideSlow.Add(GameObject.Find("SlideShowScreen" + i));
			screenSideSlow[i - 1].SetActive(false);
			playerCardSeen.Add(false);
			lblChat.Add(GameObject.Find("Tables/" + (i - 1) + "/lblChat").GetComponent<UILabel>());
			lblChat[i - 1].text = string.Empty;
			spriteWonPlayer.Add(GameObject.Find("spriteWonPlayer" + i));
			spriteWonPlayer[i - 1].SetActive(false);
			spriteTaz.Add(GameObject.Find("spriteTAJ" + i));
			spriteTaz[i - 1].SetActive(false);
			spritePackBG.Add(GameObject.Find("Tables/" + (i - 1) + "/ProfileBGForPack"));
			spritePackBG[i - 1].SetActive(false);
			lblAmount.Add(GameObject.Find("lblAmountToMove" + i));
			lblAmount[i - 1].gameObject.GetComponentInChildren<UISprite>().enabled = false;
			lblAmountForInfo.Add(GameObject.Find("Tables/" + (i - 1) + "/lblAmount").GetComponent<UILabel>());
			lblStatus.Add(GameObject.Find("lblUserName" + i).GetComponent<UILabel>());
			// Every seat starts empty; BtnPlayer_N, LeftUser and the reset paths change these
			// flags.
			isPlayerInTable.Add(string.Empty + i, false);
			playerWonAmount.Add(0);
		}
		gamePlayScreen.SetActive(false);
		// Default bet-label targets for indexes 0 to 4. ResetForLeftPlayer2 restores these same
		// values.
		lblAmountPos[0] = new Vector3(60f, 150.0f, 0.0f);
		lblAmountPos[1] = new Vector3(285.0f, 60.0f, 0.0f);
		lblAmountPos[2] = new Vector3(270.0f, -125.0f, 0.0f);
		lblAmountPos[3] = new Vector3(-270.0f, -125.0f, 0.0f);
		lblAmountPos[4] = new Vector3(-285.0f, 60.0f, 0.0f);
	}

	/// <summary>
	/// Replaces all five seats' slot layouts. Each list needs at least three entries, and entries
	/// beyond three are ignored. The new slots take effect at the next SetPlayerTurn, which copies
	/// them into cardPos.
	/// </summary>
	public void ResetCardPosition(List<Vector3> pos_1, List<Vector3> pos_2, List<Vector3> pos_3, List<Vector3> pos_4, List<Vector3> pos_5)
	{
		player_1_Pos.Clear();
		player_2_Pos.Clear();
		player_3_Pos.Clear();
		player_4_Pos.Clear();
		player_5_Pos.Clear();
		for (int i = 0; i < 3; i++)
		{
			player_1_Pos.Add(pos_1[i]);
			player_2_Pos.Add(pos_2[i]);
			player_3_Pos.Add(pos_3[i]);
			player_4_Pos.Add(pos_4[i]);
			player_5_Pos.Add(pos_5[i]);
		}
	}

	/// <summary>
	/// Overrides the tween targets that LableMove uses; ResetForLeftPlayer2 later puts the defaults
	/// back.
	/// </summary>
	public void ResetLblPosition(Vector3 pos_1, Vector3 pos_2, Vector3 pos_3, Vector3 pos_4, Vector3 pos_5)
	{
		lblAmountPos[0] = pos_1;
		lblAmountPos[1] = pos_2;
		lblAmountPos[2] = pos_3;
		lblAmountPos[3] = pos_4;
		lblAmountPos[4] = pos_5;
	}

	/// <summary>
	/// Card objects for this deal in deal order. PickCardsFromPack fills it on the dealing client,
	/// and SetCardsForPlayer fills it on the others.
	/// </summary>
	private List<GameObject> cardsForPlayer = new List<GameObject>();
	private string cardsStringToSend = string.Empty;
	/// <summary>
	/// One shared cryptographic generator used by CardRandomRange for every card pick.
	/// </summary>
	private static readonly RNGCryptoServiceProvider cardRandom = new RNGCryptoServiceProvider();

	/// <summary>
	/// Returns a uniform integer in [min, max) by rejection sampling. When max &lt;= min it returns
	/// min without drawing. CardRandomRange(0, 52) draws 32-bit values until one lies below the
	/// limit, then returns value % 52.
	/// </summary>
	private static int CardRandomRange(int min, int max)
	{
		if (max <= min)
		{
			return min;
		}
		uint range = (uint)(max - min);
		// Largest multiple of range that fits in a uint. For range 52: uint.MaxValue % 52 is 47,
		// so limit is 4294967248 = 52 × 82595524. Draws at or above it are discarded, so no
		// remainder is favoured.
		uint limit = uint.MaxValue - (uint.MaxValue % range);
		byte[] buffer = new byte[4];
		uint value;
		do
		{
			cardRandom.GetBytes(buffer);
			value = System.BitConverter.ToUInt32(buffer, 0);
		} while (value >= limit);
		return min + (int)(value % range);
	}
	/// <summary>
	/// Receiving side of the deal: rebuilds cardsForPlayer from the comma-separated names that
	/// PickCardsFromPack sent, keeping their order. Each name must match an active card object.
	/// </summary>
	public void SetCardsForPlayer(string cards)
	{
		cardsForPlayer.Clear();
		string[] splitCardsStrig = cards.Split(',');
		for (int i = 0; i < splitCardsStrig.Length; i++)
		{
			cardsForPlayer.Add(GameObject.Find(string.Empty + splitCardsStrig[i]));
		}
	}

	/// <summary>
	/// Dealer side: draws noOfPlayer × 3 cards without replacement from allCards, then sends their
	/// names comma-separated. With 3 seats, 9 cards are drawn and allCards is left with 43.
	/// </summary>
	public void PickCardsFromPack()
	{
		cardsStringToSend = string.Empty;
		cardsForPlayer.Clear();
		for (int i = 0; i < noOfPlayer * 3; i++)
		{
			// The bound 52 - i equals allCards.Count only when the deck held all 52 cards at the
			// start, which ResetCard ensures between rounds.
			int randomNumber = CardRandomRange(0, 52 - i);
			cardsForPlayer.Add(allCards[randomNumber]);
			allCards.Remove(allCards[randomNumber]);
		}
		for (int i = 0; i < cardsForPlayer.Count; i++)
		{
			cardsStringToSend += cardsForPlayer[i].name + ",";
		}
		// Drops the trailing comma. This needs at least one card in the string, so noOfPlayer must
		// be positive.
		cardsStringToSend = cardsStringToSend.Substring(0, cardsStringToSend.Length - 1);

		appwarp.Instance.SendCard(cardsStringToSend);
	}

	/// <summary>
	/// Puts each bet label at (10, -70), hidden, and posts the base amount for every seated player.
	/// LableMove deducts that amount from the local player's chips. The card animation then starts
	/// 1.5 s later.
	/// </summary>
	public void StartCardDistribution()
	{
		for (int i = 0; i < 5; i++)
		{
			lblAmount[i].transform.localPosition = new Vector3(10.0f, -70.0f, 0.0f);
			lblAmount[i].GetComponent<TweenAlpha>().value = 0.0f;
			if (isPlayerInTable[string.Empty + (i + 1)])
			{
				lblAmount[i].GetComponent<TweenAlpha>().value = 1.0f;
				LableMove(i, AmountCalculation.Instance.baseAmount);
			}
		}
		StartCoroutine(StartCardDistribution2());
	}

	/// <summary>
	/// Resets the cursor and calls CardDistribute after 0.1 s and then every 0.2 s. The method name
	/// is passed as a string, so renaming CardDistribute breaks this call and CancelInvoke without
	/// a compile error.
	/// </summary>
	private IEnumerator StartCardDistribution2()
	{
		yield return new WaitForSeconds(1.5f);
		cardCount = 0;
		InvokeRepeating("CardDistribute", 0.1f, 0.2f);
	}

	/// <summary>
	/// Moves one card per call to its slot. Because cardPos lists one slot per seat per pass, index
	/// k &lt; noOfPlayer is each seat's first card, the next noOfPlayer are second cards, and so
	/// on. Depths 4/5/6 over child depths 1/2/3 and tilts of 10, 0 and -10 degrees fan the three
	/// cards.
	/// </summary>
	private void CardDistribute()
	{
		if (cardCount < noOfPlayer * 3)
		{
			// Card k goes to slot k. cardPos and cardsForPlayer must both hold noOfPlayer × 3
			// entries in the same order.
			TweenPosition.Begin(cardsForPlayer[cardCount], 0.15f, cardPos[cardCount]);
			cardAllPlayer.Add(cardsForPlayer[cardCount].transform.name);
			if (cardCount < noOfPlayer)
			{
				cardsForPlayer[cardCount].GetComponent<UISprite>().depth = 4;
				cardsForPlayer[cardCount].GetComponent<UISprite>().enabled = true;
				GameObject tempCard = cardsForPlayer[cardCount].GetComponentInChildren<ToOrderCard>().gameObject;
				tempCard.GetComponent<UISprite>().depth = 1;
				tempCard.GetComponent<UISprite>().enabled = true;
				cardsForPlayer[cardCount].transform.localEulerAngles = new Vector3(0, 0, 10);
			}
			else if (cardCount < noOfPlayer * 2)
			{
				cardsForPlayer[cardCount].GetComponent<UISprite>().depth = 5;
				cardsForPlayer[cardCount].GetComponent<UISprite>().enabled = true;
				GameObject tempCard = cardsForPlayer[cardCount].GetComponentInChildren<ToOrderCard>().gameObject;
				tempCard.GetComponent<UISprite>().depth = 2;
				cardsForPlayer[cardCount].transform.localEulerAngles = new Vector3(0, 0, 0);
			}
			else if (cardCount < noOfPlayer * 3)
			{
				cardsForPlayer[cardCount].GetComponent<UISprite>().depth = 6;
				cardsForPlayer[cardCount].GetComponent<UISprite>().enabled = true;
				GameObject tempCard = cardsForPlayer[cardCount].GetComponentInChildren<ToOrderCard>().gameObject;
				tempCard.GetComponent<UISprite>().depth = 3;
				tempCard.GetComponent<UISprite>().enabled = true;
				cardsForPlayer[cardCount].transform.localEulerAngles = new Vector3(0, 0, -10);
			}
			cardCount++;
		}
		else
		{
			// Runs on the first call after the last card, so with 9 cards the split happens about
			// 0.1 + 9 × 0.2 = 1.9 s after the deal begins.
			CancelInvoke("CardDistribute");
			SapretCardForPlayer();
		}
	}

	/// <summary>
	/// turn is the 0-based index of the seat the deal starts from. Values outside 0 to 4 do
	/// nothing.
	/// </summary>
	public void SetPlayerTurn(int turn)
	{
		switch (turn)
		{
			case 0:
				Player_1_Start();
				break;
			case 1:
				Player_2_Start();
				break;
			case 2:
				Player_3_Start();
				break;
			case 3:
				Player_4_Start();
				break;
			case 4:
				Player_5_Start();
				break;
		}
	}

	/// <summary>
	/// Builds cardPos, currentPlayers and noOfPlayer starting from seat 1 and going 1, 2, 3, 4, 5,
	/// skipping empty seats. It then picks the cards only if this client's table index equals
	/// wonPlayerNo. The other Player_N_Start methods do the same with the order rotated.
	/// </summary>
	private void Player_1_Start()
	{
		cardPos.Clear();
		noOfPlayer = 0;
		for (int i = 0; i < 3; i++)
		{
			// Cleared at the start of each of the three passes, so it ends holding each seated
			// seat once, in rotated order.
			currentPlayers.Clear();
			if (isPlayerInTable["1"])
			{
				noOfPlayer += 1;
				cardPos.Add(player_1_Pos[i]);
				currentPlayers.Add(1);
			}
			if (isPlayerInTable["2"])
			{
				noOfPlayer += 1;
				cardPos.Add(player_2_Pos[i]);
				currentPlayers.Add(2);
			}
			if (isPlayerInTable["3"])
			{
				noOfPlayer += 1;
				cardPos.Add(player_3_Pos[i]);
				currentPlayers.Add(3);
			}
			if (isPlayerInTable["4"])
			{
				noOfPlayer += 1;
				cardPos.Add(player_4_Pos[i]);
				currentPlayers.Add(4);
			}
			if (isPlayerInTable["5"])
			{
				noOfPlayer += 1;
				cardPos.Add(player_5_Pos[i]);
				currentPlayers.Add(5);
			}
		}
		// Each seated seat was counted once per pass, so dividing by 3 gives the seat count: 9
		// counts become 3.
		noOfPlayer = noOfPlayer / 3;
		// The local player's object is named after the username and sits under a table object
		// whose name is its 0-based index.
		int turn = int.Parse(GameObject.Find(appwarp.Instance.username).transform.parent.name);
		// Only the previous round's winner's client picks and broadcasts the cards; every other
		// client waits for SetCardsForPlayer.
		if (MultiPlayerController.Instance.wonPlayerNo == turn)
		{
			PickCardsFromPack();
		}
	}

	/// <summary>
	/// Same as Player_1_Start with the order 2, 3, 4, 5, 1.
	/// </summary>
	private void Player_2_Start()
	{
		cardPos.Clear();
		noOfPlayer = 0;
		for (int i = 0; i < 3; i++)
		{
			currentPlayers.Clear();
			if (isPlayerInTable["2"])
			{
				noOfPlayer += 1;
				cardPos.Add(player_2_Pos[i]);
				currentPlayers.Add(2);
			}
			if (isPlayerInTable["3"])
			{
				noOfPlayer += 1;
				cardPos.Add(player_3_Pos[i]);
				currentPlayers.Add(3);
			}
			if (isPlayerInTable["4"])
			{
				noOfPlayer += 1;
				cardPos.Add(player_4_Pos[i]);
				currentPlayers.Add(4);
			}
			if (isPlayerInTable["5"])
			{
				noOfPlayer += 1;
				cardPos.Add(player_5_Pos[i]);
				currentPlayers.Add(5);
			}
			if (isPlayerInTable["1"])
			{
				noOfPlayer += 1;
				cardPos.Add(player_1_Pos[i]);
				currentPlayers.Add(1);
			}
		}
		noOfPlayer = noOfPlayer / 3;
		int turn = int.Parse(GameObject.Find(appwarp.Instance.username).transform.parent.name);
		if (MultiPlayerController.Instance.wonPlayerNo == turn)
		{
			PickCardsFromPack();
		}
	}

	/// <summary>
	/// Same as Player_1_Start with the order 3, 4, 5, 1, 2.
	/// </summary>
	private void Player_3_Start()
	{
		cardPos.Clear();
		noOfPlayer = 0;
		for (int i = 0; i < 3; i++)
		{
			currentPlayers.Clear();
			if (isPlayerInTable["3"])
			{
				noOfPlayer += 1;
				cardPos.Add(player_3_Pos[i]);
				currentPlayers.Add(3);
			}
			if (isPlayerInTable["4"])
			{
				noOfPlayer += 1;
				cardPos.Add(player_4_Pos[i]);
				currentPlayers.Add(4);
			}
			if (isPlayerInTable["5"])
			{
				noOfPlayer += 1;
				cardPos.Add(player_5_Pos[i]);
				currentPlayers.Add(5);
			}
			if (isPlayerInTable["1"])
			{
				noOfPlayer += 1;
				cardPos.Add(player_1_Pos[i]);
				currentPlayers.Add(1);
			}
			if (isPlayerInTable["2"])
			{
				noOfPlayer += 1;
				cardPos.Add(player_2_Pos[i]);
				currentPlayers.Add(2);
			}
		}
		noOfPlayer = noOfPlayer / 3;
		int turn = int.Parse(GameObject.Find(appwarp.Instance.username).transform.parent.name);
		if (MultiPlayerController.Instance.wonPlayerNo == turn)
		{
			PickCardsFromPack();
		}
	}

	/// <summary>
	/// Same as Player_1_Start with the order 4, 5, 1, 2, 3.
	/// </summary>
	private void Player_4_Start()
	{
		cardPos.Clear();
		noOfPlayer = 0;
		for (int i = 0; i < 3; i++)
		{
			currentPlayers.Clear();
			if (isPlayerInTable["4"])
			{
				noOfPlayer += 1;
				cardPos.Add(player_4_Pos[i]);
				currentPlayers.Add(4);
			}
			if (isPlayerInTable["5"])
			{
				noOfPlayer += 1;
				cardPos.Add(player_5_Pos[i]);
				currentPlayers.Add(5);
			}
			if (isPlayerInTable["1"])
			{
				noOfPlayer += 1;
				cardPos.Add(player_1_Pos[i]);
				currentPlayers.Add(1);
			}
			if (isPlayerInTable["2"])
			{
				noOfPlayer += 1;
				cardPos.Add(player_2_Pos[i]);
				currentPlayers.Add(2);
			}
			if (isPlayerInTable["3"])
			{
				noOfPlayer += 1;
				cardPos.Add(player_3_Pos[i]);
				currentPlayers.Add(3);
			}
		}
		noOfPlayer = noOfPlayer / 3;
		int turn = int.Parse(GameObject.Find(appwarp.Instance.username).transform.parent.name);
		if (MultiPlayerController.Instance.wonPlayerNo == turn)
		{
			PickCardsFromPack();
		}
	}

	/// <summary>
	/// Same as Player_1_Start with the order 5, 1, 2, 3, 4.
	/// </summary>
	private void Player_5_Start()
	{
		cardPos.Clear();
		noOfPlayer = 0;
		for (int i = 0; i < 3; i++)
		{
			currentPlayers.Clear();
			if (isPlayerInTable["5"])
			{
				noOfPlayer += 1;
				cardPos.Add(player_5_Pos[i]);
				currentPlayers.Add(5);
			}
			if (isPlayerInTable["1"])
			{
				noOfPlayer += 1;
				cardPos.Add(player_1_Pos[i]);
				currentPlayers.Add(1);
			}
			if (isPlayerInTable["2"])
			{
				noOfPlayer += 1;
				cardPos.Add(player_2_Pos[i]);
				currentPlayers.Add(2);
			}
			if (isPlayerInTable["3"])
			{
				noOfPlayer += 1;
				cardPos.Add(player_3_Pos[i]);
				currentPlayers.Add(3);
			}
			if (isPlayerInTable["4"])
			{
				noOfPlayer += 1;
				cardPos.Add(player_4_Pos[i]);
				currentPlayers.Add(4);
			}
		}
		noOfPlayer = noOfPlayer / 3;
		int turn = int.Parse(GameObject.Find(appwarp.Instance.username).transform.parent.name);
		if (MultiPlayerController.Instance.wonPlayerNo == turn)
		{
			PickCardsFromPack();
		}
	}

	private GameObject[] ShuffleCards(GameObject[] cards)
	{
		for (int i = 0; i < cards.Length; i++)
		{
			GameObject temp = cards[i];
			int randomIndex = CardRandomRange(0, cards.Length);
			cards[i] = cards[randomIndex];
			cards[randomIndex] = temp;
		}
		return cards;
	}

	//Sepret and sort each player's card
	private void SapretCardForPlayer()
	{
		// The round counts as running from the moment the hands are split.
		isGameRunning = true;
		cardPlayer_1.Clear();
		cardPlayer_2.Clear();
		cardPlayer_3.Clear();
		cardPlayer_4.Clear();
		cardPlayer_5.Clear();
		// Seat at position i receives dealt cards i, i + n and i + 2n. With currentPlayers 2, 3, 5
		// (n = 3), seat 3 at position 1 gets cardAllPlayer[1], [4] and [7].
		for (int i = 0; i < currentPlayers.Count; i++)
		{
			switch (currentPlayers[i])
			{
				case 1:
					Player_1_Card(currentPlayers.Count, i);
					break;
				case 2:
					Player_2_Card(currentPlayers.Count, i);
					break;
				case 3:
					Player_3_Card(currentPlayers.Count, i);
					break;
				case 4:
					Player_4_Card(currentPlayers.Count, i);
					break;
				case 5:
					Player_5_Card(currentPlayers.Count, i);
					break;
			}
		}
		int turn = int.Parse(GameObject.Find(appwarp.Instance.username).transform.parent.name);
		// currentPlayers[0] is the 1-based starting seat and turn is 0-based. Only the client
		// sitting at the starting seat calls StartFirstTime.
		if (currentPlayers[0] == turn + 1)
		{
			//Player Start Game
			appwarp.Instance.StartFirstTime();
		}
	}

	/// <summary>
	/// Copies three names for one seat, stepping by playerCount from pos. cardAllPlayer must hold
	/// at least pos + 2 × playerCount + 1 names from index 0. The other Player_N_Card methods
	/// differ only in the target list.
	/// </summary>
	private void Player_1_Card(int playerCount, int pos)
	{
		int temp1 = 0, temp2 = pos;
		while (temp1 < 3)
		{
			cardPlayer_1.Add(cardAllPlayer[temp2]);
			temp1++;
			temp2 += playerCount;
		}
	}

	private void Player_2_Card(int playerCount, int pos)
	{
		int temp1 = 0, temp2 = pos;
		while (temp1 < 3)
		{
			cardPlayer_2.Add(cardAllPlayer[temp2]);
			temp1++;
			temp2 += playerCount;
		}
	}

	private void Player_3_Card(int playerCount, int pos)
	{
		int temp1 = 0, temp2 = pos;
		while (temp1 < 3)
		{
			cardPlayer_3.Add(cardAllPlayer[temp2]);
			temp1++;
			temp2 += playerCount;
		}
	}

	private void Player_4_Card(int playerCount, int pos)
	{
		int temp1 = 0, temp2 = pos;
		while (temp1 < 3)
		{
			cardPlayer_4.Add(cardAllPlayer[temp2]);
			temp1++;
			temp2 += playerCount;
		}
	}

	private void Player_5_Card(int playerCount, int pos)
	{
		int temp1 = 0, temp2 = pos;
		while (temp1 < 3)
		{
			cardPlayer_5.Add(cardAllPlayer[temp2]);
			temp1++;
			temp2 += playerCount;
		}
	}

	/// <summary>
	/// Sets up seat 1's turn controls. A seat with no cards passes the move, and a seat that is the
	/// only one holding cards packs, which ends the round in its favour. Otherwise it shows the
	/// chaal or blind screen, the see-card button, and the show or side-show options. Player_2_Turn
	/// to Player_5_Turn mirror this for their own seat.
	/// </summary>
	public void Player_1_Turn()
	{
		for (int i = 0; i < 5; i++)
		{
			screenSideSlow[i].SetActive(false);
		}
		if (cardPlayer_1.Count > 0)
		{
			// Reached when every other seat is out. BtnPack_1 then finds all hands empty and calls
			// DisplayWinner for index 0.
			if (cardPlayer_2.Count == 0 && cardPlayer_3.Count == 0 && cardPlayer_4.Count == 0 && cardPlayer_5.Count == 0)
			{
				BtnPack_1();
				return;
			}

			lblAmount[0].transform.localPosition = new Vector3(10.0f, -75.0f, 0.0f);
			lblAmount[0].GetComponent<TweenAlpha>().value = 1.0f;
			// Lets AmountCalculation refresh the bet buttons for seat index 0 before the screens
			// are chosen.
			AmountCalculation.Instance.UpdateBtn(0);
			btnSeeCard[0].SetActive(true);
			btnShow[0].SetActive(false);
			if (playerCardSeen[0])
			{
				btnSeeCard[0].SetActive(false);
				btnSideShow[0].SetActive(false);
				screenChaal[0].SetActive(true);
				screenBlind[0].SetActive(false);
				// With exactly two seats left, show replaces side show. The early return skips the
				// side-show check.
				if (noOfPlayer == 2)
				{
					btnShow[0].SetActive(true);
					return;
				}
				// Side show is offered when seat 5 (the seat before seat 1 in turn order) has seen
				// its cards, when seat 5 is out and seat 4 has seen, or when seat 4 is out and
				// seat 3 has seen.
				if (playerCardSeen[4] || (cardPlayer_5.Count == 0 && playerCardSeen[3]) || (cardPlayer_4.Count == 0 && playerCardSeen[2]))
				{
					btnSideShow[0].SetActive(true);
				}
			}
			else
			{
				// On the fifth blind turn (counter 5 > 4) the cards are forced open. BtnCardSeen1
				// sets playerCardSeen[0] before re-entering Player_1_Turn, so that inner call
				// takes the seen branch and does not recurse again.
				playWithBlind += 1;
				screenChaal[0].SetActive(false);
				screenBlind[0].SetActive(true);
				if (playWithBlind > 4)
				{
					BtnCardSeen1();
				}
				if (noOfPlayer == 2)
				{
					btnShow[0].SetActive(true);
					return;
				}
			}
		}
		else
		{
			// A seat without cards has packed or lost, so its turn is passed on immediately.
			SendMove();
		}
	}

	/// <summary>
	/// Seat 2 version of Player_1_Turn. The side-show check looks at seats 1, then 5, then 4.
	/// </summary>
	public void Player_2_Turn()
	{
		for (int i = 0; i < 5; i++)
		{
			screenSideSlow[i].SetActive(false);
		}
		if (cardPlayer_2.Count > 0)
		{
			if (cardPlayer_1.Count == 0 && cardPlayer_3.Count == 0 && cardPlayer_4.Count == 0 && cardPlayer_5.Count == 0)
			{
				BtnPack_2();
				return;
			}

			lblAmount[1].transform.localPosition = new Vector3(10.0f, -75.0f, 0.0f);
			lblAmount[1].GetComponent<TweenAlpha>().value = 1.0f;
			AmountCalculation.Instance.UpdateBtn(1);
			btnSeeCard[1].SetActive(true);
			btnShow[1].SetActive(false);
			if (playerCardSeen[1])
			{
				btnSeeCard[1].SetActive(false);
				btnSideShow[1].SetActive(false);
				screenChaal[1].SetActive(true);
				screenBlind[1].SetActive(false);
				if (noOfPlayer == 2)
				{
					btnShow[1].SetActive(true);
					return;
				}
				if (playerCardSeen[0] || (cardPlayer_1.Count == 0 && playerCardSeen[4]) || (cardPlayer_5.Count == 0 && playerCardSeen[3]))
				{
					btnSideShow[1].SetActive(true);
				}
			}
			else
			{
				playWithBlind += 1;
				screenChaal[1].SetActive(false);
				screenBlind[1].SetActive(true);
				if (playWithBlind > 4)
				{
					BtnCardSeen2();
				}
				if (noOfPlayer == 2)
				{
					btnShow[1].SetActive(true);
					return;
				}
			}
		}
		else
		{
			SendMove();
		}
	}

	/// <summary>
	/// Seat 3 version of Player_1_Turn. The side-show check looks at seats 2, 1 and 5.
	/// </summary>
	public void Player_3_Turn()
	{
		for (int i = 0; i < 5; i++)
		{
			screenSideSlow[i].SetActive(false);
		}
		if (cardPlayer_3.Count > 0)
		{
			if (cardPlayer_1.Count == 0 && cardPlayer_2.Count == 0 && cardPlayer_4.Count == 0 && cardPlayer_5.Count == 0)
			{
				BtnPack_3();
				return;
			}

			lblAmount[2].transform.localPosition = new Vector3(10.0f, -75.0f, 0.0f);
			lblAmount[2].GetComponent<TweenAlpha>().value = 1.0f;
			AmountCalculation.Instance.UpdateBtn(2);
			btnSeeCard[2].SetActive(true);
			if (playerCardSeen[2])
			{
				btnSeeCard[2].SetActive(false);
				btnSideShow[2].SetActive(false);
				screenChaal[2].SetActive(true);
				screenBlind[2].SetActive(false);
				if (noOfPlayer == 2)
				{
					btnShow[2].SetActive(true);
					return;
				}
				if (playerCardSeen[1] || (cardPlayer_2.Count == 0 && playerCardSeen[0]) || (cardPlayer_1.Count == 0 && playerCardSeen[4]))
				{
					btnSideShow[2].SetActive(true);
				}
			}
			else
			{
				playWithBlind += 1;
				screenChaal[2].SetActive(false);
				screenBlind[2].SetActive(true);
				if (playWithBlind > 4)
				{
					BtnCardSeen3();
				}
				if (noOfPlayer == 2)
				{
					btnShow[2].SetActive(true);
					return;
				}
			}
		}
		else
		{
			SendMove();
		}
	}

	/// <summary>
	/// Seat 4 version of Player_1_Turn. The side-show check looks at seats 3, 2 and 1.
	/// </summary>
	public void Player_4_Turn()
	{
		for (int i = 0; i < 5; i++)
		{
			screenSideSlow[i].SetActive(false);
		}
		if (cardPlayer_4.Count > 0)
		{
			if (cardPlayer_1.Count == 0 && cardPlayer_2.Count == 0 && cardPlayer_3.Count == 0 && cardPlayer_5.Count == 0)
			{
				BtnPack_4();
				return;
			}

			lblAmount[3].transform.localPosition = new Vector3(10.0f, -75.0f, 0.0f);
			lblAmount[3].GetComponent<TweenAlpha>().value = 1.0f;
			AmountCalculation.Instance.UpdateBtn(3);
			btnSeeCard[3].SetActive(true);
			if (playerCardSeen[3])
			{
				btnSeeCard[3].SetActive(false);
				btnSideShow[3].SetActive(false);
				screenChaal[3].SetActive(true);
				screenBlind[3].SetActive(false);
				if (noOfPlayer == 2)
				{
					btnShow[3].SetActive(true);
					return;
				}
				if (playerCardSeen[2] || (cardPlayer_3.Count == 0 && playerCardSeen[1]) || (cardPlayer_2.Count == 0 && playerCardSeen[0]))
				{
					btnSideShow[3].SetActive(true);
				}
			}
			else
			{
				playWithBlind += 1;
				screenChaal[3].SetActive(false);
				screenBlind[3].SetActive(true);
				if (playWithBlind > 4)
				{
					BtnCardSeen4();
				}
				if (noOfPlayer == 2)
				{
					btnShow[3].SetActive(true);
					return;
				}
			}
		}
		else
		{
			SendMove();
		}
	}

	/// <summary>
	/// Seat 5 version of Player_1_Turn. The side-show check looks at seats 4, 3 and 2.
	/// </summary>
	public void Player_5_Turn()
	{
		for (int i = 0; i < 5; i++)
		{
			screenSideSlow[i].SetActive(false);
		}
		if (cardPlayer_5.Count > 0)
		{
			if (cardPlayer_1.Count == 0 && cardPlayer_2.Count == 0 && cardPlayer_3.Count == 0 && cardPlayer_4.Count == 0)
			{
				BtnPack_5();
				return;
			}

			lblAmount[4].transform.localPosition = new Vector3(10.0f, -75.0f, 0.0f);
			lblAmount[4].GetComponent<TweenAlpha>().value = 1.0f;
			AmountCalculation.Instance.UpdateBtn(4);
			btnSeeCard[4].SetActive(true);
			if (playerCardSeen[4])
			{
				btnSeeCard[4].SetActive(false);
				btnSideShow[4].SetActive(false);
				screenChaal[4].SetActive(true);
				screenBlind[4].SetActive(false);
				if (noOfPlayer == 2)
				{
					btnShow[4].SetActive(true);
					return;
				}
				if (playerCardSeen[3] || (cardPlayer_4.Count == 0 && playerCardSeen[2]) || (cardPlayer_3.Count == 0 && playerCardSeen[1]))
				{
					btnSideShow[4].SetActive(true);
				}
			}
			else
			{
				playWithBlind += 1;
				screenChaal[4].SetActive(false);
				screenBlind[4].SetActive(true);
				if (playWithBlind > 4)
				{
					BtnCardSeen5();
				}
				if (noOfPlayer == 2)
				{
					btnShow[4].SetActive(true);
					return;
				}
			}
		}
		else
		{
			SendMove();
		}
	}

	//Blind or Chal Lable Move Methods
	public void LableMove(int val, int amount)
	{
		// Shows a bet by seat index val. For the local seat it also deducts the amount from
		// PlayerPrefs "PlayerChipes" and reports the score. For other seats the info label shows
		// the bet instead of a balance. The label flies to lblAmountPos[val] over 1 s.
		inGameSounds[0].Play();
		for (int i = 0; i < 5; i++)
		{
			btnShow[i].SetActive(false);
		}
		lblAmount[val].transform.localPosition = new Vector3(10.0f, -75.0f, 0.0f);
		lblAmount[val].GetComponent<TweenAlpha>().value = 1.0f;
		lblAmount[val].GetComponent<UILabel>().text = amount.ToString();
		// Chips are deducted only on the client whose own table this is, so each player's balance
		// changes only on that player's device.
		if (MultiPlayerController.Instance.myTableNo == val)
		{
			PlayerPrefs.SetInt("PlayerChipes", PlayerPrefs.GetInt("PlayerChipes") - amount);
			lblAmountForInfo[val].text = "$ " + PlayerPrefs.GetInt("PlayerChipes");
			FBHandler.Instance.UpdateScore();
		}
		else
		{
			lblAmountForInfo[val].text = "$ " + amount;
		}
		screenChaal[val].SetActive(false);
		screenBlind[val].SetActive(false);
		TweenPosition.Begin(lblAmount[val], 1.0f, lblAmountPos[val]);
		lblAmount[val].GetComponentInChildren<UISprite>().enabled = true;
		if (playerCardSeen[val])
		{
			lblStatus[val].text = "Card Seen";
		}
		else
		{
			lblStatus[val].text = "Blind";
		}
	}

	#region Btn Click
	// Blind or Chal Btn Click Methods
	public void BtnChall_1()
	{
		// Chaal costs twice blindAmount: with blindAmount 10 a chaal needs and deducts 20. The
		// chip check comes first, so nothing is sent when the balance is short.
		if (PlayerPrefs.GetInt("PlayerChipes") < AmountCalculation.Instance.blindAmount * 2)
		{
			errorNoChipes.SetActive(true);
			StartCoroutine(DisableErrorPopUp());
			return;
		}
		lblAmountForInfo[0].text = "$ " + AmountCalculation.Instance.blindAmount * 2;
		LableMove(0, AmountCalculation.Instance.blindAmount * 2);
		// The amount update goes out immediately, while the move itself is sent 0.3 s later by the
		// coroutine.
		StartCoroutine(SendMoveAfterTime());
		appwarp.Instance.UpdateToAmount(0, AmountCalculation.Instance.blindAmount * 2);
	}

	/// <summary>
	/// BtnChall_2 to BtnChall_5 repeat BtnChall_1 for seat indexes 1 to 4.
	/// </summary>
	public void BtnChall_2()
	{
		if (PlayerPrefs.GetInt("PlayerChipes") < AmountCalculation.Instance.blindAmount * 2)
		{
			errorNoChipes.SetActive(true);
			StartCoroutine(DisableErrorPopUp());
			return;
		}
		lblAmountForInfo[1].text = "$ " + AmountCalculation.Instance.blindAmount * 2;
		LableMove(1, AmountCalculation.Instance.blindAmount * 2);
		StartCoroutine(SendMoveAfterTime());
		appwarp.Instance.UpdateToAmount(1, AmountCalculation.Instance.blindAmount * 2);
	}

	public void BtnChall_3()
	{
		if (PlayerPrefs.GetInt("PlayerChipes") < AmountCalculation.Instance.blindAmount * 2)
		{
			errorNoChipes.SetActive(true);
			StartCoroutine(DisableErrorPopUp());
			return;
		}
		lblAmountForInfo[2].text = "$ " + AmountCalculation.Instance.blindAmount * 2;
		LableMove(2, AmountCalculation.Instance.blindAmount * 2);
		StartCoroutine(SendMoveAfterTime());
		appwarp.Instance.UpdateToAmount(2, AmountCalculation.Instance.blindAmount * 2);
	}

	public void BtnChall_4()
	{
		if (PlayerPrefs.GetInt("PlayerChipes") < AmountCalculation.Instance.blindAmount * 2)
		{
			errorNoChipes.SetActive(true);
			StartCoroutine(DisableErrorPopUp());
			return;
		}
		lblAmountForInfo[3].text = "$ " + AmountCalculation.Instance.blindAmount * 2;
		LableMove(3, AmountCalculation.Instance.blindAmount * 2);
		StartCoroutine(SendMoveAfterTime());
		appwarp.Instance.UpdateToAmount(3, AmountCalculation.Instance.blindAmount * 2);
	}

	public void BtnChall_5()
	{
		if (PlayerPrefs.GetInt("PlayerChipes") < AmountCalculation.Instance.blindAmount * 2)
		{
			errorNoChipes.SetActive(true);
			StartCoroutine(DisableErrorPopUp());
			return;
		}
		lblAmountForInfo[4].text = "$ " + AmountCalculation.Instance.blindAmount * 2;
		LableMove(4, AmountCalculation.Instance.blindAmount * 2);
		StartCoroutine(SendMoveAfterTime());
		appwarp.Instance.UpdateToAmount(4, AmountCalculation.Instance.blindAmount * 2);
	}

	/// <summary>
	/// Blind bet: costs blindAmount once, with the same chip check and send order as the chaal
	/// buttons. BtnBlind_2 to BtnBlind_5 repeat it for the other seats.
	/// </summary>
	public void BtnBlind_1()
	{
		if (PlayerPrefs.GetInt("PlayerChipes") < AmountCalculation.Instance.blindAmount)
		{
			errorNoChipes.SetActive(true);
			StartCoroutine(DisableErrorPopUp());
			return;
		}
		lblAmountForInfo[0].text = "$ " + AmountCalculation.Instance.blindAmount;
		LableMove(0, AmountCalculation.Instance.blindAmount);
		StartCoroutine(SendMoveAfterTime());
		appwarp.Instance.UpdateToAmount(0, AmountCalculation.Instance.blindAmount);
	}

	public void BtnBlind_2()
	{
		if (PlayerPrefs.GetInt("PlayerChipes") < AmountCalculation.Instance.blindAmount)
		{
			errorNoChipes.SetActive(true);
			StartCoroutine(DisableErrorPopUp());
			return;
		}
		lblAmountForInfo[1].text = "$ " + AmountCalculation.Instance.blindAmount;
		LableMove(1, AmountCalculation.Instance.blindAmount);
		StartCoroutine(SendMoveAfterTime());
		appwarp.Instance.UpdateToAmount(1, AmountCalculation.Instance.blindAmount);
	}

	public void BtnBlind_3()
	{
		if (PlayerPrefs.GetInt("PlayerChipes") < AmountCalculation.Instance.blindAmount)
		{
			errorNoChipes.SetActive(true);
			StartCoroutine(DisableErrorPopUp());
			return;
		}
		lblAmountForInfo[2].text = "$ " + AmountCalculation.Instance.blindAmount;
		LableMove(2, AmountCalculation.Instance.blindAmount);
		StartCoroutine(SendMoveAfterTime());
		appwarp.Instance.UpdateToAmount(2, AmountCalculation.Instance.blindAmount);
	}

	public void BtnBlind_4()
	{
		if (PlayerPrefs.GetInt("PlayerChipes") < AmountCalculation.Instance.blindAmount)
		{
			errorNoChipes.SetActive(true);
			StartCoroutine(DisableErrorPopUp());
			return;
		}
		lblAmountForInfo[3].text = "$ " + AmountCalculation.Instance.blindAmount;
		LableMove(3, AmountCalculation.Instance.blindAmount);
		StartCoroutine(SendMoveAfterTime());
		appwarp.Instance.UpdateToAmount(3, AmountCalculation.Instance.blindAmount);
	}

	public void BtnBlind_5()
	{
		if (PlayerPrefs.GetInt("PlayerChipes") < AmountCalculation.Instance.blindAmount)
		{
			errorNoChipes.SetActive(true);
			StartCoroutine(DisableErrorPopUp());
			return;
		}
		lblAmountForInfo[4].text = "$ " + AmountCalculation.Instance.blindAmount;
		LableMove(4, AmountCalculation.Instance.blindAmount);
		StartCoroutine(SendMoveAfterTime());
		appwarp.Instance.UpdateToAmount(4, AmountCalculation.Instance.blindAmount);
	}

	/// <summary>
	/// Keeps the popup up for 2 s, fades it over 1 s and waits 1.1 s before hiding it. It then
	/// restores alpha to 1 so the next SetActive(true) shows it opaque.
	/// </summary>
	private IEnumerator DisableErrorPopUp()
	{
		yield return new WaitForSeconds(2.0f);
		TweenAlpha.Begin(errorNoChipes, 1.0f, 0.0f);
		yield return new WaitForSeconds(1.1f);
		errorNoChipes.SetActive(false);
		errorNoChipes.GetComponent<TweenAlpha>().value = 1.0f;
	}
	#endregion

	#region Card Seen Btn Click
	/// <summary>
	/// Marks seat 1 as seen and broadcasts that. It disables the sprite on each of its card
	/// objects, found by their lowercase names. It asks AmountCalculation to double the amount.
	/// </summary>
	public void BtnCardSeen1()
	{
		playWithBlind = 0;
		appwarp.Instance.SendCardSeen(1);
		for (int i = 0; i < cardPlayer_1.Count; i++)
		{
			// Cards in this class are hidden by disabling sprites, not by deactivating objects,
			// which keeps later GameObject.Find calls by card name working.
			GameObject.Find(cardPlayer_1[i]).GetComponent<UISprite>().enabled = false;
		}
		btnSeeCard[0].SetActive(false);
		playerCardSeen[0] = true;
		btnSideShow[1].SetActive(true);
		AmountCalculation.Instance.DoubleAmount();
		// GameObject.Find sees only active objects, so the turn controls are rebuilt only while
		// seat 1's blind screen is showing, that is, during its own turn.
		if (GameObject.Find("BlindScrren1") != null)
		{
			Player_1_Turn();
		}
	}

	/// <summary>
	/// Seat 2 version of BtnCardSeen1. BtnCardSeen3 to BtnCardSeen5 follow with their own seat
	/// numbers.
	/// </summary>
	public void BtnCardSeen2()
	{
		playWithBlind = 0;
		appwarp.Instance.SendCardSeen(2);
		for (int i = 0; i < cardPlayer_2.Count; i++)
		{
			GameObject.Find(cardPlayer_2[i]).GetComponent<UISprite>().enabled = false;
		}
		btnSeeCard[1].SetActive(false);
		playerCardSeen[1] = true;
		btnSideShow[2].SetActive(true);
		AmountCalculation.Instance.DoubleAmount();
		if (GameObject.Find("BlindScrren2") != null)
		{
			Player_2_Turn();
		}
	}

	public void BtnCardSeen3()
	{
		playWithBlind = 0;
		appwarp.Instance.SendCardSeen(3);
		for (int i = 0; i < cardPlayer_3.Count; i++)
		{
			GameObject.Find(cardPlayer_3[i]).GetComponent<UISprite>().enabled = false;
		}
		btnSeeCard[2].SetActive(false);
		playerCardSeen[2] = true;
		btnSideShow[3].SetActive(true);
		AmountCalculation.Instance.DoubleAmount();
		if (GameObject.Find("BlindScrren3") != null)
		{
			Player_3_Turn();
		}
	}

	public void BtnCardSeen4()
	{
		playWithBlind = 0;
		appwarp.Instance.SendCardSeen(4);
		for (int i = 0; i < cardPlayer_4.Count; i++)
		{
			GameObject.Find(cardPlayer_4[i]).GetComponent<UISprite>().enabled = false;
		}
		btnSeeCard[3].SetActive(false);
		playerCardSeen[3] = true;
		btnSideShow[4].SetActive(true);
		AmountCalculation.Instance.DoubleAmount();
		if (GameObject.Find("BlindScrren4") != null)
		{
			Player_4_Turn();
		}
	}

	public void BtnCardSeen5()
	{
		playWithBlind = 0;
		appwarp.Instance.SendCardSeen(5);
		for (int i = 0; i < cardPlayer_5.Count; i++)
		{
			GameObject.Find(cardPlayer_5[i]).GetComponent<UISprite>().enabled = false;
		}
		btnSeeCard[4].SetActive(false);
		playerCardSeen[4] = true;
		btnSideShow[0].SetActive(true);
		AmountCalculation.Instance.DoubleAmount();
		if (GameObject.Find("BlindScrren5") != null)
		{
			Player_5_Turn();
		}
	}
	#endregion

	#region Side Show Btn Click
	//Btn Side Show Click Methods
	public void BtnSideShow_1()
	{
		// When this client is the one whose move is next, the else branch sends the request.
		// Otherwise the call shows a request from seat 1 and, on the target's client, opens the
		// accept or decline screen.
		if (!MultiPlayerController.Instance.nextMoveToStart.Equals(appwarp.Instance.username))
		{
			// Display name is the info label's object name up to the first '@'.
			string sidePlayerName = lblAmountForInfo[0].gameObject.name.Substring(0, lblAmountForInfo[0].gameObject.name.IndexOf("@"));
			// Target is the nearest earlier seat that has seen its cards, tried in the order 5, 4,
			// 3.
			if (playerCardSeen[4])
			{
				string oppPlayerName = lblAmountForInfo[4].gameObject.name.Substring(0, lblAmountForInfo[4].gameObject.name.IndexOf("@"));
				lblSideShow.text = sidePlayerName + " Reuested For Side Show To " + oppPlayerName;
				spriteSideShow.SetActive(true);
				// Only the target seat's client gets the prompt and records seat 1 as the
				// requester, which SideShowAccept and SideShowDecline read later.
				if (MultiPlayerController.Instance.myTableNo == 4)
				{
					screenSideSlow[4].SetActive(true);
					playerRequestedForSideShow = 1;
				}
			}
			else if (playerCardSeen[3])
			{
				string oppPlayerName = lblAmountForInfo[3].gameObject.name.Substring(0, lblAmountForInfo[3].gameObject.name.IndexOf("@"));
				lblSideShow.text = sidePlayerName + " Reuested For Side Show To " + oppPlayerName;
				spriteSideShow.SetActive(true);
				if (MultiPlayerController.Instance.myTableNo == 3)
				{
					screenSideSlow[3].SetActive(true);
					playerRequestedForSideShow = 1;
				}
			}
			else if (playerCardSeen[2])
			{
				string oppPlayerName = lblAmountForInfo[2].gameObject.name.Substring(0, lblAmountForInfo[2].gameObject.name.IndexOf("@"));
				lblSideShow.text = sidePlayerName + " Reuested For Side Show To " + oppPlayerName;
				spriteSideShow.SetActive(true);
				if (MultiPlayerController.Instance.myTableNo == 2)
				{
					screenSideSlow[2].SetActive(true);
					playerRequestedForSideShow = 1;
				}
			}
		}
		else
		{
			// Local request: broadcasts a side show from seat 1 and removes the chaal screen, so
			// no bet is placed with it.
			appwarp.Instance.SideShow(1);
			screenChaal[0].SetActive(false);
		}
	}

	/// <summary>
	/// Seat 2 version of BtnSideShow_1, with targets tried in the order 1, 5, 4.
	/// </summary>
	public void BtnSideShow_2()
	{
		if (!MultiPlayerController.Instance.nextMoveToStart.Equals(appwarp.Instance.username))
		{
			string sidePlayerName = lblAmountForInfo[1].gameObject.name.Substring(0, lblAmountForInfo[1].gameObject.name.IndexOf("@"));
			if (playerCardSeen[0])
			{
				string oppPlayerName = lblAmountForInfo[0].gameObject.name.Substring(0, lblAmountForInfo[0].gameObject.name.IndexOf("@"));
				lblSideShow.text = sidePlayerName + " Reuest For Side Show To " + oppPlayerName;
				spriteSideShow.SetActive(true);
				if (MultiPlayerController.Instance.myTableNo == 0)
				{
					screenSideSlow[0].SetActive(true);
					playerRequestedForSideShow = 2;
				}
			}
			else if (playerCardSeen[4])
			{
				string oppPlayerName = lblAmountForInfo[4].gameObject.name.Substring(0, lblAmountForInfo[4].gameObject.name.IndexOf("@"));
				lblSideShow.text = sidePlayerName + " Reuest For Side Show To " + oppPlayerName;
				spriteSideShow.SetActive(true);
				if (MultiPlayerController.Instance.myTableNo == 4)
				{
					screenSideSlow[4].SetActive(true);
					playerRequestedForSideShow = 2;
				}
			}
			else if (playerCardSeen[3])
			{
				string oppPlayerName = lblAmountForInfo[3].gameObject.name.Substring(0, lblAmountForInfo[3].gameObject.name.IndexOf("@"));
				lblSideShow.text = sidePlayerName + " Reuest For Side Show To " + oppPlayerName;
				spriteSideShow.SetActive(true);
				if (MultiPlayerController.Instance.myTableNo == 3)
				{
					screenSideSlow[3].SetActive(true);
					playerRequestedForSideShow = 2;
				}
			}
		}
		else
		{
			appwarp.Instance.SideShow(2);
			screenChaal[1].SetActive(false);
		}
	}

	/// <summary>
	/// Seat 3 version of BtnSideShow_1, with targets tried in the order 2, 1, 5.
	/// </summary>
	public void BtnSideShow_3()
	{
		if (!MultiPlayerController.Instance.nextMoveToStart.Equals(appwarp.Instance.username))
		{
			string sidePlayerName = lblAmountForInfo[2].gameObject.name.Substring(0, lblAmountForInfo[2].gameObject.name.IndexOf("@"));
			if (playerCardSeen[1])
			{
				string oppPlayerName = lblAmountForInfo[1].gameObject.name.Substring(0, lblAmountForInfo[1].gameObject.name.IndexOf("@"));
				lblSideShow.text = sidePlayerName + " Reuest For Side Show To " + oppPlayerName;
				spriteSideShow.SetActive(true);
				if (MultiPlayerController.Instance.myTableNo == 1)
				{
					screenSideSlow[1].SetActive(true);
					playerRequestedForSideShow = 3;
				}
			}
			else if (playerCardSeen[0])
			{
				string oppPlayerName = lblAmountForInfo[0].gameObject.name.Substring(0, lblAmountForInfo[0].gameObject.name.IndexOf("@"));
				lblSideShow.text = sidePlayerName + " Reuest For Side Show To " + oppPlayerName;
				spriteSideShow.SetActive(true);
				if (MultiPlayerController.Instance.myTableNo == 0)
				{
					screenSideSlow[0].SetActive(true);
					playerRequestedForSideShow = 3;
				}
			}
			else if (playerCardSeen[4])
			{
				string oppPlayerName = lblAmountForInfo[4].gameObject.name.Substring(0, lblAmountForInfo[4].gameObject.name.IndexOf("@"));
				lblSideShow.text = sidePlayerName + " Reuest For Side Show To " + oppPlayerName;
				spriteSideShow.SetActive(true);
				if (MultiPlayerController.Instance.myTableNo == 4)
				{
					screenSideSlow[4].SetActive(true);
					playerRequestedForSideShow = 3;
				}
			}
		}
		else
		{
			appwarp.Instance.SideShow(3);
			screenChaal[2].SetActive(false);
		}
	}

	/// <summary>
	/// Seat 4 version of BtnSideShow_1, with targets tried in the order 3, 2, 1.
	/// </summary>
	public void BtnSideShow_4()
	{
		if (!MultiPlayerController.Instance.nextMoveToStart.Equals(appwarp.Instance.username))
		{
			string sidePlayerName = lblAmountForInfo[3].gameObject.name.Substring(0, lblAmountForInfo[3].gameObject.name.IndexOf("@"));
			if (playerCardSeen[2])
			{
				string oppPlayerName = lblAmountForInfo[2].gameObject.name.Substring(0, lblAmountForInfo[2].gameObject.name.IndexOf("@"));
				lblSideShow.text = sidePlayerName + " Reuest For Side Show To " + oppPlayerName;
				spriteSideShow.SetActive(true);
				if (MultiPlayerController.Instance.myTableNo == 2)
				{
					screenSideSlow[2].SetActive(true);
					playerRequestedForSideShow = 4;
				}
			}
			else if (playerCardSeen[1])
			{
				string oppPlayerName = lblAmountForInfo[1].gameObject.name.Substring(0, lblAmountForInfo[1].gameObject.name.IndexOf("@"));
				lblSideShow.text = sidePlayerName + " Reuest For Side Show To " + oppPlayerName;
				spriteSideShow.SetActive(true);
				if (MultiPlayerController.Instance.myTableNo == 1)
				{
					screenSideSlow[1].SetActive(true);
					playerRequestedForSideShow = 4;
				}
			}
			else if (playerCardSeen[0])
			{
				string oppPlayerName = lblAmountForInfo[0].gameObject.name.Substring(0, lblAmountForInfo[0].gameObject.name.IndexOf("@"));
				lblSideShow.text = sidePlayerName + " Reuest For Side Show To " + oppPlayerName;
				spriteSideShow.SetActive(true);
				if (MultiPlayerController.Instance.myTableNo == 0)
				{
					screenSideSlow[0].SetActive(true);
					playerRequestedForSideShow = 4;
				}
			}
		}
		else
		{
			appwarp.Instance.SideShow(4);
			screenChaal[3].SetActive(false);
		}
	}

	/// <summary>
	/// Seat 5 version of BtnSideShow_1, with targets tried in the order 4, 3, 2.
	/// </summary>
	public void BtnSideShow_5()
	{
		if (!MultiPlayerController.Instance.nextMoveToStart.Equals(appwarp.Instance.username))
		{
			string sidePlayerName = lblAmountForInfo[4].gameObject.name.Substring(0, lblAmountForInfo[4].gameObject.name.IndexOf("@"));
			if (playerCardSeen[3])
			{
				string oppPlayerName = lblAmountForInfo[3].gameObject.name.Substring(0, lblAmountForInfo[3].gameObject.name.IndexOf("@"));
				lblSideShow.text = sidePlayerName + " Reuest For Side Show To " + oppPlayerName;
				spriteSideShow.SetActive(true);
				if (MultiPlayerController.Instance.myTableNo == 3)
				{
					screenSideSlow[3].SetActive(true);
					playerRequestedForSideShow = 5;
				}
			}
			else if (playerCardSeen[2])
			{
				string oppPlayerName = lblAmountForInfo[2].gameObject.name.Substring(0, lblAmountForInfo[2].gameObject.name.IndexOf("@"));
				lblSideShow.text = sidePlayerName + " Reuest For Side Show To " + oppPlayerName;
				spriteSideShow.SetActive(true);
				if (MultiPlayerController.Instance.myTableNo == 2)
				{
					screenSideSlow[2].SetActive(true);
					playerRequestedForSideShow = 5;
				}
			}
			else if (playerCardSeen[1])
			{
				string oppPlayerName = lblAmountForInfo[1].gameObject.name.Substring(0, lblAmountForInfo[1].gameObject.name.IndexOf("@"));
				lblSideShow.text = sidePlayerName + " Reuest For Side Show To " + oppPlayerName;
				spriteSideShow.SetActive(true);
				if (MultiPlayerController.Instance.myTableNo == 1)
				{
					screenSideSlow[1].SetActive(true);
					playerRequestedForSideShow = 5;
				}
			}
		}
		else
		{
			appwarp.Instance.SideShow(5);
			screenChaal[4].SetActive(false);
		}
	}
	#endregion

	#region Show Btn Click
	/// <summary>
	/// Show from seat 1. It pays chaal if seen or blind otherwise, and compares against the first
	/// other seat still holding cards. In this class the show button is only enabled when
	/// noOfPlayer is 2, so that seat is the single opponent.
	/// </summary>
	public void BtnShow_1()
	{
		if (playerCardSeen[0])
		{
			if (PlayerPrefs.GetInt("PlayerChipes") < AmountCalculation.Instance.blindAmount * 2)
			{
				errorNoChipes.SetActive(true);
				StartCoroutine(DisableErrorPopUp());
				return;
			}
			LableMove(0, AmountCalculation.Instance.blindAmount * 2);
			appwarp.Instance.UpdateToAmount(0, AmountCalculation.Instance.blindAmount * 2);
		}
		else
		{
			if (PlayerPrefs.GetInt("PlayerChipes") < AmountCalculation.Instance.blindAmount)
			{
				errorNoChipes.SetActive(true);
				StartCoroutine(DisableErrorPopUp());
				return;
			}
			LableMove(0, AmountCalculation.Instance.blindAmount);
			appwarp.Instance.UpdateToAmount(0, AmountCalculation.Instance.blindAmount);
		}
		// "IsSlideShow" 0 marks this comparison as a show; SideShowAccept writes 1 instead.
		PlayerPrefs.SetInt("IsSlideShow", 0);
		playerAcceptedForSideShow = 1;
		// Records the opponent in playerRequestedForSideShow and the shower in
		// playerAcceptedForSideShow. It broadcasts both seats and runs the comparison with seat
		// 1's cards first.
		if (cardPlayer_2.Count > 0)
		{
			appwarp.Instance.DisplayCardForShow(1, 2);
			playerRequestedForSideShow = 2;
			WinnerCalculation.Instance.WinnerPlayerCalculation(cardPlayer_1, cardPlayer_2);
		}
		else if (cardPlayer_3.Count > 0)
		{
			appwarp.Instance.DisplayCardForShow(1, 3);
			playerRequestedForSideShow = 3;
			WinnerCalculation.Instance.WinnerPlayerCalculation(cardPlayer_1, cardPlayer_3);
		}
		else if (cardPlayer_4.Count > 0)
		{
			appwarp.Instance.DisplayCardForShow(1, 4);
			playerRequestedForSideShow = 4;
			WinnerCalculation.Instance.WinnerPlayerCalculation(cardPlayer_1, cardPlayer_4);
		}
		else if (cardPlayer_5.Count > 0)
		{
			appwarp.Instance.DisplayCardForShow(1, 5);
			playerRequestedForSideShow = 5;
			WinnerCalculation.Instance.WinnerPlayerCalculation(cardPlayer_1, cardPlayer_5);
		}
	}

	/// <summary>
	/// Seat 2 version of BtnShow_1; opponents are tried in the order 1, 3, 4, 5.
	/// </summary>
	public void BtnShow_2()
	{
		if (playerCardSeen[1])
		{
			if (PlayerPrefs.GetInt("PlayerChipes") < AmountCalculation.Instance.blindAmount * 2)
			{
				errorNoChipes.SetActive(true);
				StartCoroutine(DisableErrorPopUp());
				return;
			}
			LableMove(1, AmountCalculation.Instance.blindAmount * 2);
			appwarp.Instance.UpdateToAmount(1, AmountCalculation.Instance.blindAmount * 2);
		}
		else
		{
			if (PlayerPrefs.GetInt("PlayerChipes") < AmountCalculation.Instance.blindAmount)
			{
				errorNoChipes.SetActive(true);
				StartCoroutine(DisableErrorPopUp());
				return;
			}
			LableMove(1, AmountCalculation.Instance.blindAmount);
			appwarp.Instance.UpdateToAmount(1, AmountCalculation.Instance.blindAmount);
		}
		PlayerPrefs.SetInt("IsSlideShow", 0);
		playerAcceptedForSideShow = 2;
		if (cardPlayer_1.Count > 0)
		{
			appwarp.Instance.DisplayCardForShow(2, 1);
			playerRequestedForSideShow = 1;
			WinnerCalculation.Instance.WinnerPlayerCalculation(cardPlayer_2, cardPlayer_1);
		}
		else if (cardPlayer_3.Count > 0)
		{
			appwarp.Instance.DisplayCardForShow(2, 3);
			playerRequestedForSideShow = 3;
			WinnerCalculation.Instance.WinnerPlayerCalculation(cardPlayer_2, cardPlayer_3);
		}
		else if (cardPlayer_4.Count > 0)
		{
			appwarp.Instance.DisplayCardForShow(2, 4);
			playerRequestedForSideShow = 4;
			WinnerCalculation.Instance.WinnerPlayerCalculation(cardPlayer_2, cardPlayer_4);
		}
		else if (cardPlayer_5.Count > 0)
		{
			appwarp.Instance.DisplayCardForShow(2, 5);
			playerRequestedForSideShow = 5;
			WinnerCalculation.Instance.WinnerPlayerCalculation(cardPlayer_2, cardPlayer_5);
		}
	}
	/// <summary>
	/// Seat 3 version of BtnShow_1; opponents are tried in the order 2, 1, 4, 5.
	/// </summary>
	public void BtnShow_3()
	{
		if (playerCardSeen[2])
		{
			if (PlayerPrefs.GetInt("PlayerChipes") < AmountCalculation.Instance.blindAmount * 2)
			{
				errorNoChipes.SetActive(true);
				StartCoroutine(DisableErrorPopUp());
				return;
			}
			LableMove(2, AmountCalculation.Instance.blindAmount * 2);
			appwarp.Instance.UpdateToAmount(2, AmountCalculation.Instance.blindAmount * 2);
		}
		else
		{
			if (PlayerPrefs.GetInt("PlayerChipes") < AmountCalculation.Instance.blindAmount)
			{
				errorNoChipes.SetActive(true);
				StartCoroutine(DisableErrorPopUp());
				return;
			}
			LableMove(2, AmountCalculation.Instance.blindAmount);
			appwarp.Instance.UpdateToAmount(2, AmountCalculation.Instance.blindAmount);
		}
		PlayerPrefs.SetInt("IsSlideShow", 0);
		playerAcceptedForSideShow = 3;
		if (cardPlayer_2.Count > 0)
		{
			appwarp.Instance.DisplayCardForShow(3, 2);
			playerRequestedForSideShow = 2;
			WinnerCalculation.Instance.WinnerPlayerCalculation(cardPlayer_3, cardPlayer_2);
		}
		else if (cardPlayer_1.Count > 0)
		{
			appwarp.Instance.DisplayCardForShow(3, 1);
			playerRequestedForSideShow = 1;
			WinnerCalculation.Instance.WinnerPlayerCalculation(cardPlayer_3, cardPlayer_1);
		}
		else if (cardPlayer_4.Count > 0)
		{
			appwarp.Instance.DisplayCardForShow(3, 4);
			playerRequestedForSideShow = 4;
			WinnerCalculation.Instance.WinnerPlayerCalculation(cardPlayer_3, cardPlayer_4);
		}
		else if (cardPlayer_5.Count > 0)
		{
			appwarp.Instance.DisplayCardForShow(3, 5);
			playerRequestedForSideShow = 5;
			WinnerCalculation.Instance.WinnerPlayerCalculation(cardPlayer_3, cardPlayer_5);
		}
	}

	/// <summary>
	/// Seat 4 version of BtnShow_1; opponents are tried in the order 2, 3, 1, 5.
	/// </summary>
	public void BtnShow_4()
	{
		if (playerCardSeen[3])
		{
			if (PlayerPrefs.GetInt("PlayerChipes") < AmountCalculation.Instance.blindAmount * 2)
			{
				errorNoChipes.SetActive(true);
				StartCoroutine(DisableErrorPopUp());
				return;
			}
			LableMove(3, AmountCalculation.Instance.blindAmount * 2);
			appwarp.Instance.UpdateToAmount(3, AmountCalculation.Instance.blindAmount * 2);
		}
		else
		{
			if (PlayerPrefs.GetInt("PlayerChipes") < AmountCalculation.Instance.blindAmount)
			{
				errorNoChipes.SetActive(true);
				StartCoroutine(DisableErrorPopUp());
				return;
			}
			LableMove(3, AmountCalculation.Instance.blindAmount);
			appwarp.Instance.UpdateToAmount(3, AmountCalculation.Instance.blindAmount);
		}
		PlayerPrefs.SetInt("IsSlideShow", 0);
		playerAcceptedForSideShow = 4;
		if (cardPlayer_2.Count > 0)
		{
			appwarp.Instance.DisplayCardForShow(4, 2);
			playerRequestedForSideShow = 2;
			WinnerCalculation.Instance.WinnerPlayerCalculation(cardPlayer_4, cardPlayer_2);
		}
		else if (cardPlayer_3.Count > 0)
		{
			appwarp.Instance.DisplayCardForShow(4, 3);
			playerRequestedForSideShow = 3;
			WinnerCalculation.Instance.WinnerPlayerCalculation(cardPlayer_4, cardPlayer_3);
		}
		else if (cardPlayer_1.Count > 0)
		{
			appwarp.Instance.DisplayCardForShow(4, 1);
			playerRequestedForSideShow = 1;
			WinnerCalculation.Instance.WinnerPlayerCalculation(cardPlayer_4, cardPlayer_1);
		}
		else if (cardPlayer_5.Count > 0)
		{
			appwarp.Instance.DisplayCardForShow(4, 5);
			playerRequestedForSideShow = 5;
			WinnerCalculation.Instance.WinnerPlayerCalculation(cardPlayer_4, cardPlayer_5);
		}
	}
	/// <summary>
	/// Seat 5 version of BtnShow_1; opponents are tried in the order 2, 3, 4, 1.
	/// </summary>
	public void BtnShow_5()
	{
		if (playerCardSeen[4])
		{
			if (PlayerPrefs.GetInt("PlayerChipes") < AmountCalculation.Instance.blindAmount * 2)
			{
				errorNoChipes.SetActive(true);
				StartCoroutine(DisableErrorPopUp());
				return;
			}
			LableMove(4, AmountCalculation.Instance.blindAmount * 2);
			appwarp.Instance.UpdateToAmount(4, AmountCalculation.Instance.blindAmount * 2);
		}
		else
		{
			if (PlayerPrefs.GetInt("PlayerChipes") < AmountCalculation.Instance.blindAmount)
			{
				errorNoChipes.SetActive(true);
				StartCoroutine(DisableErrorPopUp());
				return;
			}
			LableMove(4, AmountCalculation.Instance.blindAmount);
			appwarp.Instance.UpdateToAmount(4, AmountCalculation.Instance.blindAmount);
		}
		PlayerPrefs.SetInt("IsSlideShow", 0);
		playerAcceptedForSideShow = 5;
		if (cardPlayer_2.Count > 0)
		{
			appwarp.Instance.DisplayCardForShow(5, 2);
			playerRequestedForSideShow = 2;
			WinnerCalculation.Instance.WinnerPlayerCalculation(cardPlayer_5, cardPlayer_2);
		}
		else if (cardPlayer_3.Count > 0)
		{
			appwarp.Instance.DisplayCardForShow(5, 3);
			playerRequestedForSideShow = 3;
			WinnerCalculation.Instance.WinnerPlayerCalculation(cardPlayer_5, cardPlayer_3);
		}
		else if (cardPlayer_4.Count > 0)
		{
			appwarp.Instance.DisplayCardForShow(5, 4);
			playerRequestedForSideShow = 4;
			WinnerCalculation.Instance.WinnerPlayerCalculation(cardPlayer_5, cardPlayer_4);
		}
		else if (cardPlayer_1.Count > 0)
		{
			appwarp.Instance.DisplayCardForShow(5, 1);
			playerRequestedForSideShow = 1;
			WinnerCalculation.Instance.WinnerPlayerCalculation(cardPlayer_5, cardPlayer_1);
		}
	}
	#endregion

	//Btn Side Show Accept Methods
	public void BtnSideShowAccept_1()
	{
		// The accepting seat's cards are compared with the requester's. SideShowDecline then
		// closes the prompts and passes the move on.
		playerAcceptedForSideShow = 1;
		SideShowAccept(cardPlayer_1);
		// Accepting also passes the move, so accept and decline both end with the same SendMove
		// for the requester.
		SideShowDecline();
	}

	public void BtnSideShowAccept_2()
	{
		playerAcceptedForSideShow = 2;
		SideShowAccept(cardPlayer_2);
		SideShowDecline();
	}

	public void BtnSideShowAccept_3()
	{
		playerAcceptedForSideShow = 3;
		SideShowAccept(cardPlayer_3);
		SideShowDecline();
	}

	public void BtnSideShowAccept_4()
	{
		playerAcceptedForSideShow = 4;
		SideShowAccept(cardPlayer_4);
		SideShowDecline();
	}

	public void BtnSideShowAccept_5()
	{
		playerAcceptedForSideShow = 5;
		SideShowAccept(cardPlayer_5);
		SideShowDecline();
	}

	//Side ShowAccept
	public void SideShowAccept(List<string> playerAcceptSideShow)
	{
		// Compares the accepting hand, passed first, with the hand of the seat in
		// playerRequestedForSideShow. A requester value outside 1 to 5 compares nothing.
		PlayerPrefs.SetInt("IsSlideShow", 1);
		switch (playerRequestedForSideShow)
		{
			case 1:
				WinnerCalculation.Instance.WinnerPlayerCalculation(playerAcceptSideShow, cardPlayer_1);
				break;
			case 2:
				WinnerCalculation.Instance.WinnerPlayerCalculation(playerAcceptSideShow, cardPlayer_2);
				break;
			case 3:
				WinnerCalculation.Instance.WinnerPlayerCalculation(playerAcceptSideShow, cardPlayer_3);
				break;
			case 4:
				WinnerCalculation.Instance.WinnerPlayerCalculation(playerAcceptSideShow, cardPlayer_4);
				break;
			case 5:
				WinnerCalculation.Instance.WinnerPlayerCalculation(playerAcceptSideShow, cardPlayer_5);
				break;
		}
	}

	//Btn Side Show Decline Methods
	public void BtnSideShowDecline_1()
	{
		// Declining only closes the prompts and passes the move; no cards are compared.
		SideShowDecline();
	}

	public void BtnSideShowDecline_2()
	{
		SideShowDecline();
	}

	public void BtnSideShowDecline_3()
	{
		SideShowDecline();
	}

	public void BtnSideShowDecline_4()
	{
		SideShowDecline();
	}

	public void BtnSideShowDecline_5()
	{
		SideShowDecline();
	}

	//Side Show Decline
	private void SideShowDecline()
	{
		// Hides every seat's side-show prompt. It then sends a move for the requester's 0-based
		// index (requester seat minus one).
		for (int i = 0; i < 5; i++)
		{
			screenSideSlow[i].SetActive(false);
		}
		appwarp.Instance.SendMove(playerRequestedForSideShow - 1);
	}

	#region Pack Btn Click
	//Pack Winner
	private void PackCardForWinner()
	{
		// Plays sound 1 and hides both sprites, lowercase and uppercase names, of every card still
		// held by any seat.
		inGameSounds[1].Play();
		for (int i = 0; i < cardPlayer_1.Count; i++)
		{
			GameObject.Find(cardPlayer_1[i]).GetComponent<UISprite>().enabled = false;
			GameObject.Find(cardPlayer_1[i].ToUpper()).GetComponent<UISprite>().enabled = false;
		}
		for (int i = 0; i < cardPlayer_2.Count; i++)
		{
			GameObject.Find(cardPlayer_2[i]).GetComponent<UISprite>().enabled = false;
			GameObject.Find(cardPlayer_2[i].ToUpper()).GetComponent<UISprite>().enabled = false;
		}
		for (int i = 0; i < cardPlayer_3.Count; i++)
		{
			GameObject.Find(cardPlayer_3[i]).GetComponent<UISprite>().enabled = false;
			GameObject.Find(cardPlayer_3[i].ToUpper()).GetComponent<UISprite>().enabled = false;
		}
		for (int i = 0; i < cardPlayer_4.Count; i++)
		{
			GameObject.Find(cardPlayer_4[i]).GetComponent<UISprite>().enabled = false;
			GameObject.Find(cardPlayer_4[i].ToUpper()).GetComponent<UISprite>().enabled = false;
		}
		for (int i = 0; i < cardPlayer_5.Count; i++)
		{
			GameObject.Find(cardPlayer_5[i]).GetComponent<UISprite>().enabled = false;
			GameObject.Find(cardPlayer_5[i].ToUpper()).GetComponent<UISprite>().enabled = false;
		}
	}

	//Btn Pack
	public void BtnPack_1()
	{
		// The early return makes packing idempotent, so BtnPlayer_1 or a repeated click cannot
		// decrement noOfPlayer twice.
		if (!isPlayerInTable["1"])
		{
			return;
		}
		isPlayerInTable["1"] = false;
		// One fewer seat in play; reaching 2 makes the next turn offer show instead of side show.
		noOfPlayer--;
		lblStatus[0].text = "Pack";
		lblAmount[0].GetComponent<TweenAlpha>().value = 0.0f;
		for (int i = 0; i < cardPlayer_1.Count; i++)
		{
			GameObject.Find(cardPlayer_1[i]).GetComponent<UISprite>().enabled = false;
			GameObject.Find(cardPlayer_1[i].ToUpper()).GetComponent<UISprite>().enabled = false;
		}
		cardPlayer_1.Clear();
		screenChaal[0].SetActive(false);
		screenBlind[0].SetActive(false);
		btnSeeCard[0].SetActive(false);
		playerCardSeen[0] = false;
		// All hands empty after clearing seat 1 means seat 1 was the last holder, reached from
		// Player_1_Turn. It wins as index 0.
		if (cardPlayer_2.Count == 0 && cardPlayer_3.Count == 0 && cardPlayer_4.Count == 0 && cardPlayer_5.Count == 0)
		{
			PackCardForWinner();
			appwarp.Instance.DisplayWinner(0);
			return;
		}
		// Only the client seated at index 0 broadcasts the pack; other clients just update their
		// view.
		if (MultiPlayerController.Instance.myTableNo == 0)
		{
			appwarp.Instance.SendPack(1);
		}
		spritePackBG[0].SetActive(true);
	}

	/// <summary>
	/// Seat 2 version of BtnPack_1; the winner index passed is 1.
	/// </summary>
	public void BtnPack_2()
	{
		if (!isPlayerInTable["2"])
		{
			return;
		}
		isPlayerInTable["2"] = false;
		noOfPlayer--;
		lblStatus[1].text = "Pack";
		lblAmount[1].GetComponent<TweenAlpha>().value = 0.0f;
		for (int i = 0; i < cardPlayer_2.Count; i++)
		{
			GameObject.Find(cardPlayer_2[i]).GetComponent<UISprite>().enabled = false;
			GameObject.Find(cardPlayer_2[i].ToUpper()).GetComponent<UISprite>().enabled = false;
		}
		cardPlayer_2.Clear();
		screenChaal[1].SetActive(false);
		screenBlind[1].SetActive(false);
		btnSeeCard[1].SetActive(false);
		playerCardSeen[1] = false;
		if (cardPlayer_1.Count == 0 && cardPlayer_3.Count == 0 && cardPlayer_4.Count == 0 && cardPlayer_5.Count == 0)
		{
			PackCardForWinner();
			appwarp.Instance.DisplayWinner(1);
			return;
		}
		if (MultiPlayerController.Instance.myTableNo == 1)
		{
			appwarp.Instance.SendPack(2);
		}
		spritePackBG[1].SetActive(true);
	}

	/// <summary>
	/// Seat 3 version of BtnPack_1; the winner index passed is 2.
	/// </summary>
	public void BtnPack_3()
	{
		if (!isPlayerInTable["3"])
		{
			return;
		}
		isPlayerInTable["3"] = false;
		noOfPlayer--;
		lblStatus[2].text = "Pack";
		lblAmount[2].GetComponent<TweenAlpha>().value = 0.0f;
		for (int i = 0; i < cardPlayer_3.Count; i++)
		{
			GameObject.Find(cardPlayer_3[i]).GetComponent<UISprite>().enabled = false;
			GameObject.Find(cardPlayer_3[i].ToUpper()).GetComponent<UISprite>().enabled = false;
		}
		cardPlayer_3.Clear();
		screenChaal[2].SetActive(false);
		screenBlind[2].SetActive(false);
		btnSeeCard[2].SetActive(false);
		playerCardSeen[2] = false;
		if (cardPlayer_1.Count == 0 && cardPlayer_2.Count == 0 && cardPlayer_4.Count == 0 && cardPlayer_5.Count == 0)
		{
			PackCardForWinner();
			appwarp.Instance.DisplayWinner(2);
			return;
		}
		if (MultiPlayerController.Instance.myTableNo == 2)
		{
			appwarp.Instance.SendPack(3);
		}
		spritePackBG[2].SetActive(true);
	}

	/// <summary>
	/// Seat 4 version of BtnPack_1; the winner index passed is 3.
	/// </summary>
	public void BtnPack_4()
	{
		if (!isPlayerInTable["4"])
		{
			return;
		}
		isPlayerInTable["4"] = false;
		noOfPlayer--;
		lblStatus[3].text = "Pack";
		lblAmount[3].GetComponent<TweenAlpha>().value = 0.0f;
		for (int i = 0; i < cardPlayer_4.Count; i++)
		{
			GameObject.Find(cardPlayer_4[i]).GetComponent<UISprite>().enabled = false;
			GameObject.Find(cardPlayer_4[i].ToUpper()).GetComponent<UISprite>().enabled = false;
		}
		cardPlayer_4.Clear();
		screenChaal[3].SetActive(false);
		screenBlind[3].SetActive(false);
		btnSeeCard[3].SetActive(false);
		playerCardSeen[3] = false;
		if (cardPlayer_1.Count == 0 && cardPlayer_2.Count == 0 && cardPlayer_3.Count == 0 && cardPlayer_5.Count == 0)
		{
			PackCardForWinner();
			appwarp.Instance.DisplayWinner(3);
			return;
		}
		if (MultiPlayerController.Instance.myTableNo == 3)
		{
			appwarp.Instance.SendPack(4);
		}
		spritePackBG[3].SetActive(true);
	}

	/// <summary>
	/// Seat 5 version of BtnPack_1; the winner index passed is 4.
	/// </summary>
	public void BtnPack_5()
	{
		if (!isPlayerInTable["5"])
		{
			return;
		}
		isPlayerInTable["5"] = false;
		noOfPlayer--;
		lblAmount[4].GetComponent<TweenAlpha>().value = 0.0f;
		for (int i = 0; i < cardPlayer_5.Count; i++)
		{
			GameObject.Find(cardPlayer_5[i]).GetComponent<UISprite>().enabled = false;
			GameObject.Find(cardPlayer_5[i].ToUpper()).GetComponent<UISprite>().enabled = false;
		}
		cardPlayer_5.Clear();
		lblStatus[4].text = "Pack";
		screenChaal[4].SetActive(false);
		screenBlind[4].SetActive(false);
		btnSeeCard[4].SetActive(false);
		playerCardSeen[4] = false;
		if (cardPlayer_1.Count == 0 && cardPlayer_2.Count == 0 && cardPlayer_3.Count == 0 && cardPlayer_4.Count == 0)
		{
			PackCardForWinner();
			appwarp.Instance.DisplayWinner(4);
			return;
		}
		if (MultiPlayerController.Instance.myTableNo == 4)
		{
			appwarp.Instance.SendPack(5);
		}
		spritePackBG[4].SetActive(true);
	}
	#endregion

	//Whan game is end Call Winner For Multi Play
	public void BtnPlayForMulti(int winnerNo)
	{
		// winnerNo is a 0-based table index. The isGameRunning check makes the rest run once per
		// round even if several winner messages arrive.
		if (!isGameRunning)
		{
			return;
		}
		isGameRunning = false;
		inGameSounds[2].Play();
		MultiPlayerController.Instance.StopStartCoroutine();
		// Storing the winner here also picks the next dealer, since Player_N_Start deals from the
		// client whose table matches wonPlayerNo.
		MultiPlayerController.Instance.wonPlayerNo = winnerNo;
		spriteWonPlayer[winnerNo].SetActive(true);
		// Reparents the pot label under the winner's table and tweens it to that table's origin
		// over 1 s.
		lblTotalAmount.transform.parent = GameObject.Find("Tables/" + winnerNo).transform;
		lblTotalAmount.gameObject.GetComponentInChildren<UISprite>().enabled = true;
		lblTotalAmount.gameObject.GetComponent<TweenAlpha>().value = 1.0f;
		TweenPosition.Begin(lblTotalAmount.gameObject, 1.0f, Vector3.zero);
		MultiPlayerController.Instance.DisableLoadingSprite();
		// With one user or none left, this client becomes the next dealer.
		if (appwarp.Instance.noOfJoinedUser <= 1)
		{
			MultiPlayerController.Instance.wonPlayerNo = MultiPlayerController.Instance.myTableNo;
		}
		// Round state is cleared 5 s later, after the win display.
		StartCoroutine(Reset());
	}

	/// <summary>
	/// Waits 5 s, hides winner badges and, while at least one user is joined, clears round state,
	/// controls and the pot label. It also restarts the countdown on the winner's client and
	/// rebuilds the deck.
	/// </summary>
	private IEnumerator Reset()
	{
		yield return new WaitForSeconds(5.0f);
		for (int i = 0; i < 5; i++)
		{
			spriteWonPlayer[i].SetActive(false);
		}
		if (appwarp.Instance.noOfJoinedUser >= 1)
		{
			WinnerCalculation.Instance.playerRequestedSideShowCount = 0;
			WinnerCalculation.Instance.playerAcceptedSideShowCount = 0;
			lblTotalAmount.text = string.Empty;
			lblSideShow.text = string.Empty;
			spriteSideShow.SetActive(false);
			cardAllPlayer.Clear();
			playerAcceptedForSideShow = 0;
			playerRequestedForSideShow = 0;
			totalAmountInGame = 0;
			playWithBlind = 0;
			AmountCalculation.Instance.ReSetValue();
			for (int i = 0; i < 5; i++)
			{
				btnSeeCard[i].SetActive(false);
				btnSideShow[i].SetActive(false);
				btnShow[i].SetActive(false);
				playerCardSeen[i] = false;
				screenBlind[i].SetActive(false);
				screenChaal[i].SetActive(false);
				screenSideSlow[i].SetActive(false);
				spritePackBG[i].SetActive(false);
			}
			lblTotalAmount.gameObject.GetComponent<TweenAlpha>().value = 1.0f;
			lblTotalAmount.gameObject.transform.parent = GameObject.Find("InGameLbls").transform;
			lblTotalAmount.gameObject.GetComponentInChildren<UISprite>().enabled = false;
			lblTotalAmount.transform.localPosition = new Vector3(20.0f, 25.0f, 0.0f);
			// Only the winner's client restarts the countdown, and only with two or more users
			// joined. isCountStarted is cleared first.
			if (MultiPlayerController.Instance.wonPlayerNo == MultiPlayerController.Instance.myTableNo && appwarp.Instance.noOfJoinedUser >= 2)
			{
				appwarp.Instance.isCountStarted = false;
				appwarp.Instance.StartCountDown2();
			}
			GUIManager.Instance.UpdateTableBG();
			ResetCard();
		}
	}

	/// <summary>
	/// Rebuilds allCards with all 52 cards and stacks them at (0, 75) with no rotation.
	/// GetComponentsInChildren also returns the card's own sprite, so both faces are re-enabled.
	/// </summary>
	private void ResetCard()
	{
		if (isResingCards)
		{
			return;
		}
		isResingCards = true;
		// PickCardsFromPack expects exactly 52 cards, so the list is rebuilt rather than topped
		// up.
		allCards.Clear();
		for (int i = 2; i < 15; i++)
		{
			allCards.Add(GameObject.Find("c" + i.ToString("00")));
			allCards.Add(GameObject.Find("d" + i.ToString("00")));
			allCards.Add(GameObject.Find("h" + i.ToString("00")));
			allCards.Add(GameObject.Find("s" + i.ToString("00")));
		}
		for (int i = 0; i < allCards.Count; i++)
		{
			allCards[i].transform.localPosition = new Vector3(0.0f, 75.0f, 0.0f);
			allCards[i].transform.localEulerAngles = new Vector3(0, 0, 0);
			foreach (UISprite tempSprite in allCards[i].GetComponentsInChildren<UISprite>())
			{
				tempSprite.enabled = true;
			}
		}
		isResingCards = false;
	}

	/// <summary>
	/// Fades seat index 0's bet label and adds its amount to the pot. DesableAlpha_2 to
	/// DesableAlpha_5 do the same for indexes 1 to 4.
	/// </summary>
	public void DesableAlpha_1()
	{
		TweenAlpha.Begin(lblAmount[0], 0.1f, 0.0f);
		UpdateTotalAmount(0);
	}

	public void DesableAlpha_2()
	{
		TweenAlpha.Begin(lblAmount[1], 0.1f, 0.0f);
		UpdateTotalAmount(1);
	}

	public void DesableAlpha_3()
	{
		TweenAlpha.Begin(lblAmount[2], 0.1f, 0.0f);
		UpdateTotalAmount(2);
	}

	public void DesableAlpha_4()
	{
		TweenAlpha.Begin(lblAmount[3], 0.1f, 0.0f);
		UpdateTotalAmount(3);
	}

	public void DesableAlpha_5()
	{
		TweenAlpha.Begin(lblAmount[4], 0.1f, 0.0f);
		UpdateTotalAmount(4);
	}

	/// <summary>
	/// Pays the pot to the local player when this client's table won, minus 5%. It records the pot
	/// per seat and moves the spriteTaz marker to the seat with the largest recorded pot.
	/// </summary>
	public void DesableLblTotalAmount()
	{
		lblTotalAmount.gameObject.GetComponentInChildren<UISprite>().enabled = false;
		TweenAlpha.Begin(lblTotalAmount.gameObject, 0.1f, 0.0f);
		if (MultiPlayerController.Instance.myTableNo == MultiPlayerController.Instance.wonPlayerNo)
		{

			// Truncating cut: a pot of 230 becomes (int)(230 - 11.5) = 218.
			totalAmountInGame = (int)(totalAmountInGame - totalAmountInGame * 0.05f);
			PlayerPrefs.SetInt("PlayerChipes", PlayerPrefs.GetInt("PlayerChipes") + totalAmountInGame);
			lblAmountForInfo[MultiPlayerController.Instance.myTableNo].text = PlayerPrefs.GetInt("PlayerChipes").ToString();
			FBHandler.Instance.UpdateScore();
		}
		// Other clients keep totalAmountInGame unreduced, so they record the full pot for the
		// winner.
		playerWonAmount[MultiPlayerController.Instance.wonPlayerNo] = totalAmountInGame;
		// A new record moves the marker. Ties keep it where it was, and topWonAmount persists
		// across rounds until ResetForLeftPlayer2.
		if (playerWonAmount[MultiPlayerController.Instance.wonPlayerNo] > topWonAmount)
		{
			for (int i = 0; i < 5; i++)
			{
				spriteTaz[i].SetActive(false);
			}
			spriteTaz[MultiPlayerController.Instance.wonPlayerNo].SetActive(true);
			topWonAmount = totalAmountInGame;
		}
	}

	/// <summary>
	/// Adds one bet label's amount to the pot and shows it. A pot of 30 with a label reading "20"
	/// becomes 50, shown as "$ 50".
	/// </summary>
	private void UpdateTotalAmount(int val)
	{
		// An empty label has no bet to add, so it is skipped.
		if (lblAmount[val].gameObject.GetComponent<UILabel>().text.Equals(string.Empty))
		{
			return;
		}
		lblAmount[val].gameObject.GetComponentInChildren<UISprite>().enabled = false;
		totalAmountInGame = totalAmountInGame + int.Parse(lblAmount[val].gameObject.GetComponent<UILabel>().text);
		lblTotalAmount.text = "$ " + totalAmountInGame;
	}

	//Btn Play Methods
	public void BtnPlayer_1()
	{
		// Toggles seat 1 on or off the table. Leaving during a round also removes it from
		// currentPlayers and packs it.
		if (isPlayerInTable["1"])
		{
			inGamePlayer[0].SetActive(false);
			if (currentPlayers.Contains(1))
			{
				currentPlayers.Remove(1);
				BtnPack_1();
				isPlayerInTable["1"] = false;
			}
		}
		else
		{
			// Joining only marks the seat; it takes part from the next SetPlayerTurn.
			isPlayerInTable["1"] = true;
		}
	}

	/// <summary>
	/// Seat 2 version of BtnPlayer_1.
	/// </summary>
	public void BtnPlayer_2()
	{
		if (isPlayerInTable["2"])
		{
			print("privedex");
			inGamePlayer[1].SetActive(false);
			if (currentPlayers.Contains(2))
			{
				currentPlayers.Remove(2);
				BtnPack_2();
				isPlayerInTable["2"] = false;
			}
		}
		else
		{
			isPlayerInTable["2"] = true;
			print("elsevijay");
		}
	}

	/// <summary>
	/// Seat 3 version: the seat is marked empty whether or not it was in currentPlayers.
	/// BtnPlayer_4 and BtnPlayer_5 follow the same pattern.
	/// </summary>
	public void BtnPlayer_3()
	{
		if (isPlayerInTable["3"])
		{
			if (currentPlayers.Contains(3))
			{
				currentPlayers.Remove(3);
				BtnPack_3();
			}
			isPlayerInTable["3"] = false;
		}
		else
		{
			isPlayerInTable["3"] = true;
		}
	}

	public void BtnPlayer_4()
	{
		if (isPlayerInTable["4"])
		{
			if (currentPlayers.Contains(4))
			{
				currentPlayers.Remove(4);
				BtnPack_4();
			}
			isPlayerInTable["4"] = false;
		}
		else
		{
			isPlayerInTable["4"] = true;
		}
	}

	public void BtnPlayer_5()
	{
		if (isPlayerInTable["5"])
		{
			if (currentPlayers.Contains(5))
			{
				currentPlayers.Remove(5);
				BtnPack_5();
			}
			isPlayerInTable["5"] = false;
		}
		else
		{
			isPlayerInTable["5"] = true;
		}
	}

	//Display Matched Card
	public void WinnerPlayer(int val)
	{
		Debug.LogError("Winner\t" + val);
		// val is a 1-based seat. After 1.5 s DisplayWinner receives the 0-based index val - 1.
		StartCoroutine(WinnerPlayerDummy(val));
	}

	private IEnumerator WinnerPlayerDummy(int val)
	{
		yield return new WaitForSeconds(1.5f);
		appwarp.Instance.DisplayWinner(val - 1);
	}

	//Winner For Slide Show
	public void WinnerPlayerForSideShow(int winner, int losser)
	{
		// Forwards the seat numbers unchanged to appwarp.Instance.
		appwarp.Instance.DisplayWinnerForSideShow(winner, losser);
	}

	/// <summary>
	/// After 5 s, clears the side-show message and hides its sprite.
	/// </summary>
	private IEnumerator DeactivateLable()
	{
		yield return new WaitForSeconds(5.0f);
		for (int i = 0; i < 5; i++)
		{
			lblSideShow.text = string.Empty;
			spriteSideShow.SetActive(false);
		}
	}

	//Display Winner and Losser Btn
	public void WinnerAndLosserForSlideShow(int winnerNo, int losserNo)
	{
		// winnerNo and losserNo are 1-based. The winner's display name comes from its info label's
		// object name up to '@'.
		string player = lblAmountForInfo[winnerNo - 1].gameObject.name.Substring(0, lblAmountForInfo[winnerNo - 1].gameObject.name.IndexOf("@"));
		lblSideShow.text = player + "\t won side show...";
		spriteSideShow.SetActive(true);
		// The loser is packed locally without a SendPack broadcast. Its pack background is shown,
		// and the message clears after 5 s.
		LosserPlayer(losserNo);
		spritePackBG[losserNo - 1].SetActive(true);
		StartCoroutine(DeactivateLable());
		for (int i = 0; i < 5; i++)
		{
			screenSideSlow[i].SetActive(false);
		}
	}

	//Pack Btn
	public void LosserPlayer(int val)
	{
		// Removes a 1-based seat from the round like BtnPack_N, but without the last-hand winner
		// check or the broadcast. noOfPlayer is decremented before the switch for any val.
		noOfPlayer--;
		switch (val)
		{
			case 1:
				for (int i = 0; i < cardPlayer_1.Count; i++)
				{
					GameObject.Find(cardPlayer_1[i]).GetComponent<UISprite>().enabled = false;
					GameObject.Find(cardPlayer_1[i].ToUpper()).GetComponent<UISprite>().enabled = false;
				}
				cardPlayer_1.Clear();
				screenChaal[0].SetActive(false);
				screenBlind[0].SetActive(false);
				btnSeeCard[0].SetActive(false);
				playerCardSeen[0] = false;
				isPlayerInTable["1"] = false;
				break;
			case 2:
				for (int i = 0; i < cardPlayer_2.Count; i++)
				{
					GameObject.Find(cardPlayer_2[i]).GetComponent<UISprite>().enabled = false;
					GameObject.Find(cardPlayer_2[i].ToUpper()).GetComponent<UISprite>().enabled = false;
				}
				cardPlayer_2.Clear();
				screenChaal[1].SetActive(false);
				screenBlind[1].SetActive(false);
				btnSeeCard[1].SetActive(false);
				playerCardSeen[1] = false;
				isPlayerInTable["2"] = false;
				break;
			case 3:
				for (int i = 0; i < cardPlayer_3.Count; i++)
				{
					GameObject.Find(cardPlayer_3[i]).GetComponent<UISprite>().enabled = false;
					GameObject.Find(cardPlayer_3[i].ToUpper()).GetComponent<UISprite>().enabled = false;
				}
				cardPlayer_3.Clear();
				screenChaal[2].SetActive(false);
				screenBlind[2].SetActive(false);
				btnSeeCard[2].SetActive(false);
				playerCardSeen[2] = false;
				isPlayerInTable["3"] = false;
				break;
			case 4:
				for (int i = 0; i < cardPlayer_4.Count; i++)
				{
					GameObject.Find(cardPlayer_4[i]).GetComponent<UISprite>().enabled = false;
					GameObject.Find(cardPlayer_4[i].ToUpper()).GetComponent<UISprite>().enabled = false;
				}
				cardPlayer_4.Clear();
				screenChaal[3].SetActive(false);
				screenBlind[3].SetActive(false);
				btnSeeCard[3].SetActive(false);
				playerCardSeen[3] = false;
				isPlayerInTable["4"] = false;
				break;
			case 5:
				for (int i = 0; i < cardPlayer_5.Count; i++)
				{
					GameObject.Find(cardPlayer_5[i]).GetComponent<UISprite>().enabled = false;
					GameObject.Find(cardPlayer_5[i].ToUpper()).GetComponent<UISprite>().enabled = false;
				}
				cardPlayer_5.Clear();
				screenChaal[4].SetActive(false);
				screenBlind[4].SetActive(false);
				btnSeeCard[4].SetActive(false);
				playerCardSeen[4] = false;
				isPlayerInTable["5"] = false;
				break;
		}
	}

	//Disable Cards to Show
	public void DisplayCardToShow(int card1)
	{
		// Hides the lowercase-named sprite of each card of a 1-based seat, the same step
		// BtnCardSeen uses to open a hand.
		switch (card1)
		{
			case 1:
				for (int i = 0; i < cardPlayer_1.Count; i++)
				{
					GameObject.Find(cardPlayer_1[i]).GetComponent<UISprite>().enabled = false;
				}
				break;
			case 2:
				for (int i = 0; i < cardPlayer_2.Count; i++)
				{
					GameObject.Find(cardPlayer_2[i]).GetComponent<UISprite>().enabled = false;
				}
				break;
			case 3:
				for (int i = 0; i < cardPlayer_3.Count; i++)
				{
					GameObject.Find(cardPlayer_3[i]).GetComponent<UISprite>().enabled = false;
				}
				break;
			case 4:
				for (int i = 0; i < cardPlayer_4.Count; i++)
				{
					GameObject.Find(cardPlayer_4[i]).GetComponent<UISprite>().enabled = false;
				}
				break;
			case 5:
				for (int i = 0; i < cardPlayer_5.Count; i++)
				{
					GameObject.Find(cardPlayer_5[i]).GetComponent<UISprite>().enabled = false;
				}
				break;
		}
	}

	//Set New Player
	public void SetTotalAmountForNewPlayer(int amount, int wonPlayer)
	{
		// A client whose own seat is out of the round, and which has no dealt seats, adopts the
		// current pot and winner and marks the game running.
		if (!isPlayerInTable[string.Empty + (MultiPlayerController.Instance.myTableNo + 1)] && noOfPlayer == 0)
		{
			isGameRunning = true;
			totalAmountInGame = amount;
			MultiPlayerController.Instance.wonPlayerNo = wonPlayer;
			lblTotalAmount.text = "$ " + totalAmountInGame;
		}
	}

	/// <summary>
	/// senderNo is the 0-based table index.
	/// </summary>
	public void DisplayChatMsg(string msg, int senderNo)
	{
		lblChat[senderNo].text = string.Empty + msg;
		// Each message starts its own 5-second timer, and every timer clears all five chat labels.
		StartCoroutine(DisableChatMsgLable());
	}

	private IEnumerator DisableChatMsgLable()
	{
		yield return new WaitForSeconds(5.0f);
		for (int i = 0; i < 5; i++)
		{
			lblChat[i].text = string.Empty;
		}
	}

	/// <summary>
	/// Waits 0.3 s so that the amount update sent by the bet button goes out before the move.
	/// </summary>
	private IEnumerator SendMoveAfterTime()
	{
		yield return new WaitForSeconds(0.3f);
		SendMove();
	}

	//Send Move
	public void SendMove()
	{
		// Stops the controller's running coroutine and removes the local table's turn highlight.
		// It broadcasts the move for this client's 0-based table index and hides that seat's
		// chaal, blind and show controls.
		MultiPlayerController.Instance.StopStartCoroutine();
		int sendMoveTurn = int.Parse(GameObject.Find(appwarp.Instance.username).transform.parent.name);
		GameObject player = GameObject.Find(appwarp.Instance.username).transform.parent.gameObject;
		player.transform.FindChild("ProfileBGForTurn").GetComponent<UISprite>().enabled = false;
		appwarp.Instance.SendMove(sendMoveTurn);
		screenChaal[sendMoveTurn].SetActive(false);
		screenBlind[sendMoveTurn].SetActive(false);
		btnShow[sendMoveTurn].SetActive(false);
	}

	public void LeftUser(string leftUser)
	{
		Debug.Log("LeftUser");
		// No object named after the user means there is no seat to clear.
		if (GameObject.Find(leftUser) == null) { return; }
		int val = int.Parse(GameObject.Find(leftUser).transform.parent.name);
		// noOfPlayer drops only if the seat was still in the round, so a user who had already
		// packed is not counted twice.
		if (isPlayerInTable[string.Empty + (val + 1)])
		{
			noOfPlayer--;
		}
		isPlayerInTable[string.Empty + (val + 1)] = false;
		lblAmount[val].GetComponent<TweenAlpha>().value = 0.0f;
		screenChaal[val].SetActive(false);
		screenBlind[val].SetActive(false);
		btnSeeCard[val].SetActive(false);
		playerCardSeen[val] = false;
		lblAmountForInfo[val].text = string.Empty;
		spriteTaz[val].SetActive(false);
		spriteTaz[val].SetActive(false);
		spritePackBG[val].SetActive(false);
		// Clears the table display through FillTable and removes the profile picture and turn
		// highlight.
		MultiPlayerController.Instance.FillTable(val, true, false, string.Empty, "lblAmount", string.Empty);
		GameObject.Find("Tables/" + val + "/ProfilePic").GetComponent<UITexture>().mainTexture = null;
		GameObject.Find("Tables/" + val + "/ProfileBGForTurn").GetComponent<UISprite>().enabled = false;
		switch (val)
		{
			case 0:
				for (int i = 0; i < cardPlayer_1.Count; i++)
				{
					GameObject.Find(cardPlayer_1[i]).GetComponent<UISprite>().enabled = false;
					GameObject.Find(cardPlayer_1[i].ToUpper()).GetComponent<UISprite>().enabled = false;
				}
				cardPlayer_1.Clear();
				break;
			case 1:
				for (int i = 0; i < cardPlayer_2.Count; i++)
				{
					GameObject.Find(cardPlayer_2[i]).GetComponent<UISprite>().enabled = false;
					GameObject.Find(cardPlayer_2[i].ToUpper()).GetComponent<UISprite>().enabled = false;
				}
				cardPlayer_2.Clear();
				break;
			case 2:
				for (int i = 0; i < cardPlayer_3.Count; i++)
				{
					GameObject.Find(cardPlayer_3[i]).GetComponent<UISprite>().enabled = false;
					GameObject.Find(cardPlayer_3[i].ToUpper()).GetComponent<UISprite>().enabled = false;
				}
				cardPlayer_3.Clear();
				break;
			case 3:
				for (int i = 0; i < cardPlayer_4.Count; i++)
				{
					GameObject.Find(cardPlayer_4[i]).GetComponent<UISprite>().enabled = false;
					GameObject.Find(cardPlayer_4[i].ToUpper()).GetComponent<UISprite>().enabled = false;
				}
				cardPlayer_4.Clear();
				break;
			case 4:
				for (int i = 0; i < cardPlayer_5.Count; i++)
				{
					GameObject.Find(cardPlayer_5[i]).GetComponent<UISprite>().enabled = false;
					GameObject.Find(cardPlayer_5[i].ToUpper()).GetComponent<UISprite>().enabled = false;
				}
				cardPlayer_5.Clear();
				break;
		}
		// With one player or none left, the local seat (1-based) is handed to PackForPlayer.
		if (noOfPlayer <= 1)
		{
			MultiPlayerController.Instance.StopStartCoroutine();
			MultiPlayerController.Instance.PackForPlayer(MultiPlayerController.Instance.myTableNo + 1);
		}
		// During a round, a leaver whose move was next has its turn passed on. Between rounds, if
		// the leaver was the dealer and more than one other user remains, HandleTurnForLeftUser
		// handles the next deal.
		if (isGameRunning)
		{
			if (leftUser.Equals(MultiPlayerController.Instance.nextMoveToStart))
			{
				appwarp.Instance.SendMove(val);
			}
		}
		else if ((appwarp.Instance.noOfJoinedUser - 1) > 1 && !isGameRunning && MultiPlayerController.Instance.wonPlayerNo == val)
		{
			Debug.Log("Won." + MultiPlayerController.Instance.wonPlayerNo + "\tleft\t" + val);
			MultiPlayerController.Instance.HandleTurnForLeftUser(val);
		}
	}

	//Reset Game For Left Player
	public void ResetForLeftPlayer()
	{
		// A full reset runs at once when the round is over or only one player is left. When it is
		// the local player's move, only the move is sent and ResetForLeftPlayer2 is not called
		// here.
		isResetForLeftUser = true;
		if (noOfPlayer == 1 || !isGameRunning)
		{
			ResetForLeftPlayer2();
			return;
		}
		if (MultiPlayerController.Instance.nextMoveToStart.Equals(appwarp.Instance.username))
		{
			SendMove();
		}
		else
		{
			ResetForLeftPlayer2();
		}
	}

	public void ResetForLeftPlayer2()
	{
		isGameRunning = false;

		// Leaves the room first, then clears every seat, hand, pot, side-show value and the
		// controller's table and winner indexes.
		appwarp.Instance.UnsubscribeRoom();
		appwarp.Instance.LeftRoom();

		isResetForLeftUser = false;
		MultiPlayerController.Instance.ReSetTablePos();
		for (int i = 0; i < 5; i++)
		{
			isPlayerInTable[string.Empty + (i + 1)] = false;
			btnSeeCard[i].SetActive(false);
			btnSideShow[i].SetActive(false);
			btnShow[i].SetActive(false);
			playerCardSeen[i] = false;
			screenBlind[i].SetActive(false);
			screenChaal[i].SetActive(false);
			screenSideSlow[i].SetActive(false);
			spriteWonPlayer[i].SetActive(false);
			lblAmountForInfo[i].text = string.Empty;
			lblAmount[i].GetComponent<TweenAlpha>().value = 0.0f;

			playerWonAmount[i] = 0;
			topWonAmount = 0;
			spriteTaz[i].SetActive(false);
			spritePackBG[i].SetActive(false);
		}
		WinnerCalculation.Instance.playerRequestedSideShowCount = 0;
		WinnerCalculation.Instance.playerAcceptedSideShowCount = 0;
		cardPlayer_1.Clear();
		cardPlayer_2.Clear();
		cardPlayer_3.Clear();
		cardPlayer_4.Clear();
		cardPlayer_5.Clear();
		lblTotalAmount.text = string.Empty;
		lblSideShow.text = string.Empty;
		spriteSideShow.SetActive(false);
		cardAllPlayer.Clear();
		playerAcceptedForSideShow = 0;
		playerRequestedForSideShow = 0;
		totalAmountInGame = 0;
		playWithBlind = 0;
		noOfPlayer = 0;
		// myTableNo and wonPlayerNo fall back to 0, so the next room starts with table 0 as the
		// default dealer.
		MultiPlayerController.Instance.myTableNo = 0;
		MultiPlayerController.Instance.wonPlayerNo = 0;
		appwarp.Instance.lableWaitIndicator.text = string.Empty;
		appwarp.Instance.spriteWaiting.SetActive(false);

		lblTotalAmount.gameObject.GetComponent<TweenAlpha>().value = 1.0f;
		lblTotalAmount.gameObject.transform.parent = GameObject.Find("InGameLbls").transform;
		lblTotalAmount.gameObject.GetComponentInChildren<UISprite>().enabled = false;
		lblTotalAmount.transform.localPosition = new Vector3(20.0f, 25.0f, 0.0f);
		lblAmountPos[0] = new Vector3(60.0f, 150.0f, 0.0f);
		lblAmountPos[1] = new Vector3(285.0f, 60.0f, 0.0f);
		lblAmountPos[2] = new Vector3(270.0f, -125.0f, 0.0f);
		lblAmountPos[3] = new Vector3(-270.0f, -125.0f, 0.0f);
		lblAmountPos[4] = new Vector3(-285.0f, 60.0f, 0.0f);

		// Restores label layouts, rebuilds the deck and returns to the option screen before
		// fetching stored data.
		GUIManager.Instance.SetDefaultLblPos();
		FBHandler.Instance.RegisterUserDummy();
		ResetCard();
		MultiPlayerController.Instance.gamePlayScreen.SetActive(false);
		MultiPlayerController.Instance.optionScreen.SetActive(true);
		StorageTest.Instance.FetchDataFromDB();
	}
}
