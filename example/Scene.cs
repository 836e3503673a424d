// The start, part one: the scene. A console host does Unity's part, and this builds what the Unity
// scene held: the objects the scripts look up by name, the screens and popups, the row prefabs, every
// script of src/ with its inspector fields filled, and the inspector's tween and slider callbacks.
// Art is left out (blank widgets). The xunit tests build the same scene in-process.
using System.Collections.Generic;
using UnityEngine;

public static class Scene
{
	// Every component the scene adds, in order (the commands look scripts up here).
	public static readonly List<Component> Components = new List<Component>();
	// The stand-in server's static rooms.
	public static readonly string[] StaticRoomIds = { "1001", "1002", "1003" };
	static readonly string suits = "cdhs";

	// Clears the engine, builds the scene, runs Awake and Start; log out (Application.LoadLevel) does
	// the same again.
	public static void Load()
	{
		Engine.LoadLevel = Load;
		Engine.Clear();
		Build();
		Engine.Play();
	}

	public static void Build()
	{
		Components.Clear();
		GameObject ui = Obj("UI Root", null);
		GameObject prefabs = Obj("Prefabs", null, false);

		// Row prefabs, with the child names the code reads.
		GameObject prfbInviteFb = Obj("InviteRow", prefabs);
		Label("UserName", prfbInviteFb);
		Add<UITexture>("ProfilePic", prfbInviteFb);
		GameObject toggle = Obj("Toggle", prfbInviteFb);
		Add<UIToggle>(toggle);
		Add<ChackBoxInvitationHandler>(toggle);
		GameObject prfbRInvitation = Row("InvitationRow", prefabs, "UserName", "RoomId", "BootAmount", "BootAmountDummy");
		Button("btnAccept", prfbRInvitation);
		Button("btnDecline", prfbRInvitation);
		GameObject prfbRoom = Row("RoomRow", prefabs, "lblTableName", "lblBootAmount", "lblMaxBet", "lblPlayer", "lblRoomID");
		Button("btnPlay", prfbRoom);
		GameObject prfbLeaderBoard = Row("LeaderBoardRow", prefabs, "lblScore", "lblUserName");
		Add<UITexture>("ProfilePic", prfbLeaderBoard);

		// Menus and popups. The login screen waits for FBHandler.Start; the game screen stays on until
		// Main.Start has looked up what is in it.
		GameObject fbLoginScreen = Obj("fbLoginScreen", ui, false);
		Label("lblLogin", fbLoginScreen, "Login with Facebook");
		UIButton btnLogin = Button("btnLogin", fbLoginScreen).GetComponent<UIButton>();
		GameObject icLoginScreen = Obj("ICLoginScreen", ui, false);
		Label("lblNoInternet", icLoginScreen, "No internet connection");
		GameObject optionScreen = Obj("optionScreen", ui);
		UITexture menuPic = Add<UITexture>("playerPic", optionScreen);
		UILabel lblPlayerName = Label("lblPlayerName", optionScreen);
		UILabel lblPlayerChipes = Label("lblPlayerChipes", optionScreen);
		GameObject helpScreen = Obj("helpScreen", ui);
		Label("lblHelp", helpScreen, "Invite your friends to a table");
		GameObject scrollInvitation = Obj("scrollInvitation", ui, false);
		GameObject gridRInvitation = Grid(scrollInvitation, "gridRInvitation");
		GameObject playOnTableScreen = Obj("playOnTableScreen", ui, false);
		GameObject gridRoom = Grid(playOnTableScreen, "gridRoom");
		GameObject leaderBoardScreen = Obj("LeaderBoardScreen", ui, false);
		GameObject gridLeaderBoard = Grid(leaderBoardScreen, "gridLeaderBoard");
		GameObject gamePlayScreen = Obj("gamePlayScreen", ui);
		GameObject scrollFBFriends = Obj("scrollFBFriends", ui, false);
		GameObject gridInviteFb = Grid(scrollFBFriends, "gridInviteFb");
		GameObject popUpLoading = Popup("popUpLoading", ui, "Loading...");
		GameObject errorScreen = Popup("errorScreen", ui, "Not enough chips for this table");
		GameObject internetScreen = Popup("internetScreen", ui, "No internet connection");
		GameObject popUpBackToLobby = Popup("popUpBackToLobby", ui, "Back to lobby?");
		GameObject settingScreen = Popup("settingScreen", ui, "Settings");
		GameObject errorNoChipes = Popup("errorNoChipes", ui, "Not enough chips");
		Add<TweenAlpha>(errorNoChipes).enabled = false;
		GameObject chatScreen = Popup("chatScreen", ui, "Chat");
		UILabel lblChatInputMsg = Label("lblChatInputMsg", chatScreen, "Press here to type");
		GameObject popUpPushMSG = Popup("popUpPushMSG", ui, "Message");
		UILabel lblPushMSg = Label("lblPushMSg", popUpPushMSG);

		// Popups that shrink away: their TweenManager hides them when the tween lands on zero.
		GameObject popUpCreatTable = Popup("popUpCreatTable", ui, "Private table");
		UISlider slider = Add<UISlider>("Slider", popUpCreatTable);
		GameObject thumb = Obj("Thumb", slider.gameObject);
		List<UILabel> lblCreateGame = Labels(popUpCreatTable, "lblBootValue", "lblBlinds", "lblPotLimit", "lblMaxBet");
		TweenManager creatTable = Shrinking(popUpCreatTable, true);
		creatTable.slide = slider.gameObject;
		creatTable.thumb = thumb;
		GameObject infoScreen = Popup("infoScreen", ui, "Table info");
		Shrinking(infoScreen, false);
		List<UILabel> lblInfoScreen = Labels(infoScreen, "lblBoot", "lblBlinds", "lblChaal", "lblPotLimit");
		GameObject playerInfoScreen = Popup("playerInfoScreen", ui, "Player info");
		Shrinking(playerInfoScreen, false);
		List<UILabel> lblPlayerInfoScreen = Labels(playerInfoScreen, "lblName", "lblLevel", "lblUserId", "lblChips");
		UITexture infoPic = Add<UITexture>("playerPic", playerInfoScreen);
		GameObject aboutGame = Popup("aboutGame", ui, "Three-card game");
		Shrinking(aboutGame, false);
		lblPlayerInfoScreen.Add(Label("lblUserId", aboutGame));
		GameObject tipsScreen = Popup("tipsScreen", ui, "Tip the dealer");
		Shrinking(tipsScreen, false);
		List<GameObject> inGameBtn = new List<GameObject> { Button("btnSoundOn", settingScreen), Button("btnSoundOff", settingScreen) };

		// The game screen: background, seats, cards, bet buttons, moving amount labels.
		GameObject mainBG = Obj("MainBG", gamePlayScreen);
		GameObject tables = Obj("Tables", gamePlayScreen);
		GameObject cards = Obj("Cards", gamePlayScreen);
		GameObject inGameLbls = Obj("InGameLbls", gamePlayScreen);
		List<UILabel> lblTips = new List<UILabel> { Label("lblTipsTitle", tipsScreen, "Dealer tips"), Label("lblTipsTotal", mainBG, "$0"), Label("lblTipsAmount", tipsScreen, "$10") };
		List<UILabel> amountToMove = new List<UILabel>(), tipsToMove = new List<UILabel>();
		List<UIButton> invites = new List<UIButton>(), pluses = new List<UIButton>(), minuses = new List<UIButton>();
		Vector3[] seats = { new Vector3(0, -200, 0), new Vector3(300, -50, 0), new Vector3(250, 150, 0), new Vector3(-250, 150, 0), new Vector3(-300, -50, 0) };
		for(int i = 1; i <= 5; i++)
		{
			Add<UISprite>("Dealer" + i, mainBG);
			Add<UISprite>("TableBG" + i, mainBG);
			GameObject seat = Obj("" + (i - 1), tables);
			seat.transform.localPosition = seats[i - 1];
			invites.Add(Button("btnInvite", seat).GetComponent<UIButton>());
			Button("btnJoin", seat);
			Add<UITexture>("ProfilePic", seat);
			Label("lblAmount", seat);
			Label("lblUserName" + i, seat);
			Label("lblChat", seat);
			Add<UISprite>("ProfileBGForTurn", seat);
			Add<UISprite>("ProfileBGForPack", seat);
			for(int j = 1; j <= 3; j++)
				Obj("P_" + i + "_" + j, cards).transform.localPosition = new Vector3(seats[i - 1].x + 20 * j, seats[i - 1].y + 60, 0);
			Button("BtnSeeCard" + i, gamePlayScreen);
			Button("btnSlideShow" + i, gamePlayScreen);
			Button("btnShow" + i, gamePlayScreen);
			foreach(string screen in new[] { "BlindScrren", "ChaalScrren" })
			{
				GameObject g = Obj(screen + i, gamePlayScreen);
				pluses.Add(Button("btnPlus", g).GetComponent<UIButton>());
				minuses.Add(Button("btnMinus", g).GetComponent<UIButton>());
			}
			Obj("SlideShowScreen" + i, gamePlayScreen);
			Add<UISprite>("spriteWonPlayer" + i, gamePlayScreen);
			Add<UISprite>("spriteTAJ" + i, gamePlayScreen);
			amountToMove.Add(Tweened("lblAmountToMove" + i, inGameLbls, new Vector3(10, -70, 0)));
			tipsToMove.Add(Label("lblTipsToMove" + i, gamePlayScreen));
			Add<TweenAlpha>(tipsToMove[i - 1].gameObject).enabled = false;
		}
		UILabel lblTotalAmount = Tweened("lblTotalAmount", inGameLbls, new Vector3(20, 25, 0));
		for(int rank = 2; rank < 15; rank++)
			foreach(char suit in suits)
			{
				string name = suit + rank.ToString("00");
				GameObject back = Add<UISprite>(name, cards).gameObject;
				back.transform.localPosition = new Vector3(0, 75, 0);
				GameObject face = Add<UISprite>(name.ToUpper(), back).gameObject;
				Add<ToOrderCard>(face);
			}
		Label("lblSideShow", gamePlayScreen);
		Add<UISprite>("spriteSideShow", gamePlayScreen);
		GameObject spriteWaiting = Add<UISprite>("spriteWaiting", gamePlayScreen).gameObject;
		UILabel lableWaitIndicator = Label("lableWaitIndicator", gamePlayScreen);
		GameObject sounds = Obj("Sounds", null);
		List<AudioSource> inGameSounds = new List<AudioSource>();
		foreach(string sound in new[] { "Chips", "Pack", "Won", "Turn" })
			inGameSounds.Add(Add<AudioSource>(sound, sounds));

		// The scripts, in an order where every Start finds what it looks up: Main hides the game
		// screen, and FBHandler swaps the menu for the login screen, after the others' Starts.
		GameObject managers = Obj("GameManager", null);
		GUIManager gui = Add<GUIManager>(managers);
		gui.inGameBtn = inGameBtn;
		gui.lblInfoScreen = lblInfoScreen;
		gui.lblPlayerInfoScreen = lblPlayerInfoScreen;
		gui.lblTips = lblTips;
		gui.gridLeaderBoard = gridLeaderBoard;
		gui.prfbLeaderBoard = prfbLeaderBoard;
		gui.LeaderBoardScreen = leaderBoardScreen;
		gui.infoScreen = infoScreen;
		gui.playerInfoScreen = playerInfoScreen;
		gui.popUpBackToLobby = popUpBackToLobby;
		gui.settingScreen = settingScreen;
		gui.aboutGame = aboutGame;
		gui.tipsScreen = tipsScreen;
		gui.errorNoChipes = errorNoChipes;
		gui.chatScreen = chatScreen;
		gui.playerPic = infoPic;
		gui.lblChatInputMsg = lblChatInputMsg;
		MultiPlayerController mpc = Add<MultiPlayerController>(managers);
		mpc.prfbInviteFb = prfbInviteFb;
		mpc.gridInviteFb = gridInviteFb;
		mpc.prfbRInvitation = prfbRInvitation;
		mpc.gridRInvitation = gridRInvitation;
		mpc.prfbRoom = prfbRoom;
		mpc.gridRoom = gridRoom;
		mpc.optionScreen = optionScreen;
		mpc.gamePlayScreen = gamePlayScreen;
		mpc.helpScreen = helpScreen;
		mpc.scrollFBFriends = scrollFBFriends;
		mpc.scrollInvitation = scrollInvitation;
		mpc.popUpLoading = popUpLoading;
		mpc.popUpCreatTable = popUpCreatTable;
		mpc.errorScreen = errorScreen;
		mpc.playOnTableScreen = playOnTableScreen;
		mpc.internetScreen = internetScreen;
		AmountCalculation amount = Add<AmountCalculation>(managers);
		amount.sliderVal = slider;
		amount.lblCreateGame = lblCreateGame;
		EventDelegate.Add(slider.onChange, amount.BtnSliderValue);
		Add<WinnerCalculation>(managers);
		appwarp warp = Add<appwarp>(managers);
		warp.lableWaitIndicator = lableWaitIndicator;
		warp.spriteWaiting = spriteWaiting;
		Add<RoomIDList>(managers).StaticRoomIds = new List<string>(StaticRoomIds);
		Add<StorageTest>(managers);
		Add<EmptyRoomHandler>(managers);
		Add<ScaleRect>(managers);
		Main main = Add<Main>(managers);
		main.gamePlayScreen = gamePlayScreen;
		main.errorNoChipes = errorNoChipes;
		main.lblTotalAmount = lblTotalAmount;
		main.inGameSounds = inGameSounds;
		FBHandler fb = Add<FBHandler>(managers);
		fb.playerPic = menuPic;
		fb.lblPlayerName = lblPlayerName;
		fb.lblPlayerChipes = lblPlayerChipes;
		fb.fbLoginScreen = fbLoginScreen;
		fb.ICLoginScreen = icLoginScreen;
		// The Android push plugin answers by UnitySendMessage to this object's name.
		PushSample push = Add<PushSample>(Obj("PushSample", null));
		push.popUpPushMSG = popUpPushMSG;
		push.lblPushMSg = lblPushMSg;
		// Development build: the connectivity and hand-ranking debug buttons.
		Add<Test>(managers);
		Testing testing = Add<Testing>(managers);
		testing.AcceptedCard = new List<string> { "h14", "d14", "c14" };
		testing.RequestedCaed = new List<string> { "s13", "s12", "s11" };

		// Tween callbacks: a bet lands in the pot, the pot reaches the winner, a tip reaches the dealer.
		// Seat buttons: Invite opens the friend list; both bet screens' plus and minus raise and lower.
		EventDelegate.Callback[] toPot = { main.DesableAlpha_1, main.DesableAlpha_2, main.DesableAlpha_3, main.DesableAlpha_4, main.DesableAlpha_5 };
		EventDelegate.Callback[] plus = { amount.BtnPlus_1, amount.BtnPlus_2, amount.BtnPlus_3, amount.BtnPlus_4, amount.BtnPlus_5 };
		EventDelegate.Callback[] minus = { amount.BtnMinus_1, amount.BtnMinus_2, amount.BtnMinus_3, amount.BtnMinus_4, amount.BtnMinus_5 };
		for(int i = 0; i < 5; i++)
		{
			EventDelegate.Add(invites[i].onClick, mpc.FillFBFriendsGrids);
			for(int j = 2 * i; j < 2 * i + 2; j++)
			{
				EventDelegate.Add(pluses[j].onClick, plus[i]);
				EventDelegate.Add(minuses[j].onClick, minus[i]);
			}
			EventDelegate.Add(amountToMove[i].GetComponent<TweenPosition>().onFinished, toPot[i]);
			TweenPosition tipMove = Add<TweenPosition>(tipsToMove[i].gameObject);
			tipMove.enabled = false;
			EventDelegate.Add(tipMove.onFinished, gui.DesableTipsLbl);
		}
		EventDelegate.Add(lblTotalAmount.GetComponent<TweenPosition>().onFinished, main.DesableLblTotalAmount);
		// The login button signs in and swaps the login screen for the menu (no script does the swap).
		EventDelegate.Add(btnLogin.onClick, fb.FBLoginFirstTime);
		EventDelegate.Add(btnLogin.onClick, () =>
		{
			fbLoginScreen.SetActive(false);
			optionScreen.SetActive(true);
			helpScreen.SetActive(true);
		});
	}

	static GameObject Obj(string name, GameObject parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		if(parent != null)
			go.transform.parent = parent.transform;
		if(!active)
			go.SetActive(false);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component
	{
		T c = go.AddComponent<T>();
		Components.Add(c);
		return c;
	}

	static T Add<T>(string name, GameObject parent) where T : Component
	{
		return Add<T>(Obj(name, parent));
	}

	static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	static List<UILabel> Labels(GameObject parent, params string[] names)
	{
		List<UILabel> labels = new List<UILabel>();
		foreach(string name in names)
			labels.Add(Label(name, parent));
		return labels;
	}

	static GameObject Row(string name, GameObject parent, params string[] labels)
	{
		GameObject row = Obj(name, parent);
		Labels(row, labels);
		return row;
	}

	static GameObject Button(string name, GameObject parent)
	{
		GameObject go = Add<UIButton>(name, parent).gameObject;
		Add<BoxCollider>(go);
		return go;
	}

	// A hidden popup with a title label.
	static GameObject Popup(string name, GameObject parent, string title)
	{
		GameObject go = Obj(name, parent, false);
		Label("lblTitle", go, title);
		return go;
	}

	// A list under a scroll view (the code resets the grid's parent).
	static GameObject Grid(GameObject screen, string name)
	{
		return Add<UIGrid>(name, Add<UIScrollView>("ScrollView", screen).gameObject).gameObject;
	}

	// A popup that TweenManager closes: its shrink tween reports to ScalePopUp (or ShackPopUpCreatTable).
	static TweenManager Shrinking(GameObject popup, bool creatTable)
	{
		TweenManager manager = Add<TweenManager>(popup);
		TweenScale scale = Add<TweenScale>(popup);
		scale.enabled = false;
		EventDelegate.Add(scale.onFinished, creatTable ? (EventDelegate.Callback)manager.ShackPopUpCreatTable : manager.ScalePopUp);
		return manager;
	}

	// A label that flies across the table: it fades (TweenAlpha), moves (TweenPosition) and carries a
	// chip sprite.
	static UILabel Tweened(string name, GameObject parent, Vector3 position)
	{
		UILabel label = Label(name, parent);
		label.transform.localPosition = position;
		Add<TweenAlpha>(label.gameObject).enabled = false;
		Add<TweenPosition>(label.gameObject).enabled = false;
		Add<UISprite>("Chip", label.gameObject);
		return label;
	}
}
