/*
 * Drives the game's menus and in-table popups. Button handlers open or close screens and record
 * the current screen in gameState, which Update reads to decide what the Escape key closes. Sound
 * on or off and the player's chip count are kept in PlayerPrefs. Chat and dealer tips go through
 * appwarp to the player's table, and tip labels are animated toward per-seat positions.
 * Leaderboard requests use an App42 score board service built from the one ServiceAPI created in
 * Awake, each reporting to the shared callBack; ShowLeaderBoard then rebuilds the grid, and
 * LazzyLoading fetches profile pictures one by one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.game;
using com.shephertz.app42.paas.sdk.csharp.session;
using P31RestKit;
using AssemblyCSharp;
public class GUIManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake to the last instance awakened, so other scripts reach the manager without a
	/// scene lookup.
	/// </summary>
	public static GUIManager Instance;
	/// <summary>
	/// Screen key read by Update on Escape; only strings in its switch have an effect, and any
	/// other value makes Escape do nothing.
	/// </summary>
	public string gameState="MainMenuScreen";

	ServiceAPI sp ; 
	ScoreBoardService scoreBoardService;
	public List<GameObject>inGameBtn=new List<GameObject>();
	public List<UILabel>lblInfoScreen=new List<UILabel>();
	public List<UILabel>lblPlayerInfoScreen=new List<UILabel>();
	public List<UILabel>lblTips=new List<UILabel>();
	public List<GameObject>btnBackToLobby=new List<GameObject>();
	public GameObject gridLeaderBoard,prfbLeaderBoard,LeaderBoardScreen;
	public GameObject infoScreen,playerInfoScreen,popUpBackToLobby;
	public GameObject settingScreen,aboutGame;
	public GameObject tipsScreen,errorNoChipes;
	public GameObject chatScreen;
	public List<string> nameLeader=new List<string>();
	public List<string> scoreLeader=new List<string>();
	/// <summary>
	/// Shared by every score board request, so all responses arrive at one handler whatever the
	/// call.
	/// </summary>
	ScoreBoardResponse callBack=new ScoreBoardResponse();
	public UITexture playerPic;
	List<GameObject>tableBG=new List<GameObject>();
	/// <summary>
	/// Index of the visible table background, kept in 0 to 4 by UpdateTableBG.
	/// </summary>
	int tableBGNo=0;
	/// <summary>
	/// Target local position for each of the five tip labels, indexed by the lblNo that UpdateTips
	/// receives.
	/// </summary>
	Vector3[] lblTipsAmountPos=new Vector3[5];
	List<UILabel>lblTipsToMove=new List<UILabel>();
	Dictionary<string,UITexture>imageLoading=new Dictionary<string, UITexture>();
	public UILabel lblChatInputMsg;
	void Awake()
	{
		Instance=this;
		// Built once and reused by every leaderboard method, each of which builds a fresh score
		// board service from it.
		sp  =  new ServiceAPI("<APP42_API_KEY>" , "<APP42_SECRET_KEY>"); 
	}

	void Start()
	{
		// Keeps the game updating while the app is unfocused.
		Application.runInBackground = true;
		
		// The scene must hold objects named lblTipsToMove1 to lblTipsToMove5 and MainBG/TableBG1
		// to TableBG5; a missing one makes Find return null and the chained call throw.
		for(int i=0;i<5;i++)
		{
			lblTipsToMove.Add(GameObject.Find("lblTipsToMove"+(i+1)).GetComponent<UILabel>());
			tableBG.Add(GameObject.Find("MainBG/TableBG"+(i+1)));
			tableBG[i].SetActive(false);
		}
		// Only the first background shows at start, matching tableBGNo of 0.
		tableBG[0].SetActive(true);

		// GetInt returns 0 for a missing key, so a first run starts muted, showing inGameBtn[1]
		// instead of inGameBtn[0].
		if(PlayerPrefs.GetInt("IsSoundOn")==0)
		{
			Main.Instance.inGameSounds[0].volume=0;
			Main.Instance.inGameSounds[1].volume=0;
			Main.Instance.inGameSounds[2].volume=0;
			Main.Instance.inGameSounds[3].volume=0;
			inGameBtn[0].SetActive(false);
			inGameBtn[1].SetActive(true);
		}
		else
		{
			Main.Instance.inGameSounds[0].volume=1;
			Main.Instance.inGameSounds[1].volume=1;
			Main.Instance.inGameSounds[2].volume=1;
			Main.Instance.inGameSounds[3].volume=1;
			inGameBtn[0].SetActive(true);
			inGameBtn[1].SetActive(false);
		}
		// Same default seat positions that SetDefaultLblPos restores.
		lblTipsAmountPos[0]=new Vector3(60,300,0);
		lblTipsAmountPos[1]=new Vector3(295,200,0);
		lblTipsAmountPos[2]=new Vector3(280,20,0);
		lblTipsAmountPos[3]=new Vector3(-260,20,0);
		lblTipsAmountPos[4]=new Vector3(-275,200,0);
	}

	public void UpdateTableBG()
	{
		// Cycles through the five backgrounds: from 4 the index wraps to 0, so five calls return
		// to the starting table.
		tableBGNo++;
		if(tableBGNo>4)
		{
			tableBGNo=0;
		}
		for(int i=0;i<5;i++)
		{
			tableBG[i].SetActive(false);
		}
		tableBG[tableBGNo].SetActive(true);
	}
	public void ResetTipsLblPos(Vector3 pos_1,Vector3 pos_2,Vector3 pos_3,Vector3 pos_4,Vector3 pos_5)
	{
		// Replaces the seat targets that later UpdateTips calls animate toward.
		lblTipsAmountPos[0]=pos_1;
		lblTipsAmountPos[1]=pos_2;
		lblTipsAmountPos[2]=pos_3;
		lblTipsAmountPos[3]=pos_4;
		lblTipsAmountPos[4]=pos_5;
	}

	public void SetDefaultLblPos()
	{
		lblTipsAmountPos[0]=new Vector3(60,300,0);
		lblTipsAmountPos[1]=new Vector3(295,200,0);
		lblTipsAmountPos[2]=new Vector3(280,20,0);
		lblTipsAmountPos[3]=new Vector3(-260,20,0);
		lblTipsAmountPos[4]=new Vector3(-275,200,0);
	}

	//Buttons
	public void BtnRate()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.Garsanix.TeenPatti");
	}
	public void BtnBuyChipes()
	{}
	public void BtnInfo()
	{
		gameState="InGameInfoScreen";
		infoScreen.SetActive(true);
		TweenScale.Begin(infoScreen,0.5f,new Vector3(1f,1,1));
		// Texts are rebuilt from AmountCalculation on each opening, so they show the current
		// table's limits.
		lblInfoScreen[0].text="On this table the boot amount is "+AmountCalculation.Instance.baseAmount;
		lblInfoScreen[1].text="-You can play maximum "+AmountCalculation.Instance.noOfBlind+" blinds, after that you will see your cards automatically";
		lblInfoScreen[2].text="-You can play chall of maximum "+AmountCalculation.Instance.maxBet+" chips";
		lblInfoScreen[3].text="- Pot limit is "+AmountCalculation.Instance.potLimit+" chips. whene pot limit is reached, each player will be forced to show cards and results will be declared.";
	}
	
	public void BtnPlayerInfo()
	{
		gameState="PlayerInfoScreen";
		playerInfoScreen.SetActive(true);
		TweenScale.Begin(playerInfoScreen,0.5f,new Vector3(1f,1,1));
		lblPlayerInfoScreen[0].text=""+FBHandler.Instance.fbUserName;
		lblPlayerInfoScreen[1].text="Levle : "+AmountCalculation.Instance.playerLavleNo;
		lblPlayerInfoScreen[2].text="User Id :"+FBHandler.Instance.fbUserId;
		// The chip count shown is the locally stored value in PlayerPrefs.
		lblPlayerInfoScreen[3].text="Your Chips : "+PlayerPrefs.GetInt("PlayerChipes");
		playerPic.mainTexture=FBHandler.Instance.fbUserPic;
	}
	public void BtnChat()
	{
		gameState="ChatScreen";chatScreen.SetActive(true);}
	public void BtnSendChat()
	{
		chatScreen.SetActive(false);
		string abc=lblChatInputMsg.text;
		// The unchanged placeholder prompt means nothing was typed, so no chat is sent; the panel
		// closes either way.
		if(abc.Equals("Press here to type"))
			return;
		Debug.Log("send\t"+abc);
		appwarp.Instance.SendChat(abc,MultiPlayerController.Instance.myTableNo);
	}
	public void BtnSettings()
	{
		gameState="MenuSettingScreen";
		settingScreen.SetActive(true);
	}
	
	public void BtnLogOut()
	{
		// Clears stored ids and login flags, then reloads the current scene so it starts over from
		// a logged-out state.
		PlayerPrefs.SetString("ScoreId",string.Empty);
		PlayerPrefs.SetInt("IsDeviceTokenStored",0);
		PlayerPrefs.SetInt("isIdStored",0);
		PlayerPrefs.SetInt("IsFBLogin",0);
		FacebookAndroid.logout();
		Application.LoadLevel(Application.loadedLevel);
	}

	public void BtnGameTutorial()
	{}
	public void BtnTurms()
	{}
	public void BtnSound()
	{}
	public void BtnSoundOn()
	{
		// Stores 0 and mutes all four sounds, the same state Start restores when IsSoundOn is 0;
		// BtnSoundOff does the reverse.
		PlayerPrefs.SetInt("IsSoundOn",0);
		Main.Instance.inGameSounds[0].volume=0;
		Main.Instance.inGameSounds[1].volume=0;
		Main.Instance.inGameSounds[2].volume=0;
		Main.Instance.inGameSounds[3].volume=0;
		inGameBtn[0].SetActive(false);
		inGameBtn[1].SetActive(true);
	}
	public void BtnSoundOff()
	{
		PlayerPrefs.SetInt("IsSoundOn",1);
		Main.Instance.inGameSounds[0].volume=1;
		Main.Instance.inGameSounds[1].volume=1;
		Main.Instance.inGameSounds[2].volume=1;
		Main.Instance.inGameSounds[3].volume=1;
		inGameBtn[0].SetActive(true);
		inGameBtn[1].SetActive(false);
	}
	public void BtnAbout()
	{
		gameState="AboutGameScreen";
		aboutGame.SetActive(true);
		lblPlayerInfoScreen[4].text="User Id :"+FBHandler.Instance.fbUserId;
		TweenScale.Begin(aboutGame,0.5f,new Vector3(1f,1,1));
	}

	public void BtnDealer()
	{
		Debug.Log("Dealer");
		tipsScreen.SetActive(true);
		gameState="DealerTipsScreen";
		// Each opening resets the tip to 10, the floor at which BtnMinusTips stops.
		lblTips[2].text="$10";
		TweenScale.Begin(tipsScreen,0.5f,new Vector3(1,1,1));
	}
	public void BtnPlusTips()
	{
		string s=lblTips[1].text,s_1=lblTips[2].text;
		
		// Parses the number after the dollar sign, e.g. $10 gives 10; doubling to 20 is refused
		// unless the player holds at least 20 chips.
		int a=int.Parse(s_1.Substring(s_1.IndexOf("$")+1,s_1.Length-1));
		if(PlayerPrefs.GetInt("PlayerChipes")<(a*2))
			return;
		a*=2;
		lblTips[2].text="$"+a;
	}
	public void BtnMinusTips()
	{
		string s=lblTips[1].text,s_1=lblTips[2].text;
		int a=int.Parse(s_1.Substring(s_1.IndexOf("$")+1,s_1.Length-1));
		// Halving stops at 10, so from 40 the steps are 20 then 10.
		if(a==10)
			return;
		a/=2;
		lblTips[2].text="$"+a;
	}
	public void BtnTipsSend()
	{
		string s=lblTips[2].text;
		int a=int.Parse(s.Substring(s.IndexOf("$")+1,s.Length-1));
		// Too few chips shows the error popup, closes the tips panel and returns to gameplay
		// without sending anything.
		if(PlayerPrefs.GetInt("PlayerChipes")<a)
		{
			errorNoChipes.SetActive(true);
			StartCoroutine(DisableErrorPopUp());
		 	ScaleDownPopUp(tipsScreen);
			gameState="GamePlayScreen";
			return;
		}
		// Chips are deducted locally first, then the score is pushed, the tip sent to the table
		// and the player's own table label set to the new balance.
		PlayerPrefs.SetInt("PlayerChipes",PlayerPrefs.GetInt("PlayerChipes")-a);
		FBHandler.Instance.UpdateScore();
		appwarp.Instance.SendTips(a,MultiPlayerController.Instance.myTableNo);
		GameObject.Find("Tables/"+MultiPlayerController.Instance.myTableNo+"/"+appwarp.Instance.username).GetComponent<UILabel>().text="$ "+PlayerPrefs.GetInt("PlayerChipes");
		ScaleDownPopUp(tipsScreen);
		gameState="GamePlayScreen";
	}
	
	
	IEnumerator DisableErrorPopUp()
	{
		// Shows the error for 2 seconds and fades it over 1 second. The 1.1 second wait lets the
		// fade end before hiding, and alpha is then restored so the next showing is visible.
		yield return new WaitForSeconds(2);
		TweenAlpha.Begin(errorNoChipes,1f,0);
		yield return new WaitForSeconds(1.1f);errorNoChipes.SetActive(false);
		errorNoChipes.GetComponent<TweenAlpha>().value=1;
	}

	public void UpdateTips(int amount,int lblNo)
	{
		// Adds amount to the running total in lblTips[1], e.g. $30 plus 10 shows $40. It then
		// flies seat lblNo's label (0 to 4) from (-25,-75) to that seat's stored position over one
		// second.
		string s=lblTips[1].text;
		int totalTipsAmount=int.Parse(s.Substring(s.IndexOf("$")+1,s.Length-1));
		totalTipsAmount+=amount;
		Debug.Log("totaltoUpadate\t"+totalTipsAmount);
		lblTips[1].text="$"+totalTipsAmount;
		lblTipsToMove[lblNo].GetComponent<UILabel>().text="$ "+amount;
		lblTipsToMove[lblNo].transform.localPosition=new Vector3(-25,-75,0);
		lblTipsToMove[lblNo].GetComponent<TweenAlpha>().value=1;
		TweenPosition.Begin(lblTipsToMove[lblNo].gameObject, 1, lblTipsAmountPos[lblNo]);
	}

	public void DesableTipsLbl()
	{
		// Hides all five tip labels by alpha and parks them at (10,-75).
		for(int i=0;i<5;i++)
		{
			lblTipsToMove[i].GetComponent<TweenAlpha>().value=0;
			lblTipsToMove[i].transform.localPosition=new Vector3(10,-75,0);
		}
	}

	public void BtnLeaderBoard()
	{
		gameState="MenuLeaderBoardScreen";
		// Old rows and picture targets are cleared before the new request; the loading popup stays
		// up until ShowLeaderBoard or BtnBackLeader hides it.
		nameLeader.Clear();
		scoreLeader.Clear();
		imageLoading.Clear();
		MultiPlayerController.Instance.helpScreen.SetActive(false);
		MultiPlayerController.Instance.scrollInvitation.SetActive(false);
		scoreBoardService = sp.BuildScoreBoardService();
		Debug.Log("LeaderCount\t"+FBHandler.Instance.userNameForLeaderBoard);
		scoreBoardService.GetTopRankingsByGroup("TeenPatti",FBHandler.Instance.userNameForLeaderBoard, callBack);
		LeaderBoardScreen.SetActive(true);
		MultiPlayerController.Instance.popUpLoading.SetActive(true);
	}

	public void SaveLeaderBoardScore()
	{
		scoreBoardService = sp.BuildScoreBoardService();
		// Scores are saved under name@id, the format ShowLeaderBoard splits at the @.
		scoreBoardService.SaveUserScore("TeenPatti",FBHandler.Instance.fbUserName+"@"+FBHandler.Instance.fbUserId,PlayerPrefs.GetInt("PlayerChipes"), callBack);	
	}
	public void GetUserForLeaderBoard(string userName, string userID)
	{
		scoreBoardService = sp.BuildScoreBoardService();
		scoreBoardService.GetScoresByUser("TeenPatti",userName+"@"+userID,callBack);
	}
	public void UpdateLeaderBoardScore()
	{
		scoreBoardService = sp.BuildScoreBoardService();
		// Edits the score record whose id is stored under ScoreId, which BtnLogOut clears.
		scoreBoardService.EditScoreValueById(PlayerPrefs.GetString("ScoreId"),PlayerPrefs.GetInt("PlayerChipes"), callBack);	
	}

	public void ShowLeaderBoard(List<string>nameLeaderBoard,List<string>scoreLeaderBoard)
	{
		// Find only returns active objects, so a response arriving after the screen is closed is
		// dropped.
		if(GameObject.Find("LeaderBoardScreen")==null)
			return;
		nameLeader.Clear();
		scoreLeader.Clear();
		
		// The fields now refer to the caller's lists rather than holding copies.
		nameLeader=nameLeaderBoard;
		scoreLeader=scoreLeaderBoard;
		gridLeaderBoard.GetComponent<UIGrid>().Reposition();
		gridLeaderBoard.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		foreach(Transform t in gridLeaderBoard.transform)
		{
			GameObject.Destroy(t.gameObject);
		}
		gridLeaderBoard.GetComponent<UIGrid>().Reposition();
		gridLeaderBoard.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		for(int i=0;i<nameLeader.Count;i++)
		{
			GameObject cell= NGUITools.AddChild(gridLeaderBoard,prfbLeaderBoard);
			cell.transform.FindChild("lblScore").GetComponent<UILabel>().text="$ "+scoreLeader[i];
			// Each entry is name@id: for abc@123 the row shows abc and 123 becomes the picture
			// key. An entry without @ makes IndexOf return -1 and Substring throw.
			cell.transform.FindChild("lblUserName").GetComponent<UILabel>().text=""+nameLeader[i].Substring(0,nameLeader[i].IndexOf("@"));
			string facebookUserID=nameLeader[i].Substring(nameLeader[i].IndexOf("@")+1,nameLeader[i].Length-(nameLeader[i].IndexOf("@")+1));
			
			// Dictionary Add throws if the same id appears twice.
			imageLoading.Add(facebookUserID,cell.transform.FindChild("ProfilePic").GetComponent<UITexture>());
		}
		// Pictures load after all rows are built, so names and scores show before any image
		// arrives.
		StartCoroutine(LazzyLoading(imageLoading));
		gridLeaderBoard.GetComponent<UIGrid>().Reposition();
		gridLeaderBoard.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		MultiPlayerController.Instance.popUpLoading.SetActive(false);	
	}

	public void BtnBackLeader()
	{
		gameState="MainMenuScreen";
		MultiPlayerController.Instance.helpScreen.SetActive(true);
		MultiPlayerController.Instance.scrollInvitation.SetActive(true);
		// Removing rows can leave LazzyLoading pointing at destroyed textures, which its null
		// check skips.
		foreach(Transform t in gridLeaderBoard.transform)
		{
			GameObject.Destroy(t.gameObject);
		}
		gridLeaderBoard.GetComponent<UIGrid>().Reposition();
		gridLeaderBoard.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		MultiPlayerController.Instance.popUpLoading.SetActive(false);
		LeaderBoardScreen.SetActive(false);
	} 

	IEnumerator LazzyLoading(Dictionary<string,UITexture>info)
	{
		// Iterates a copy because BtnLeaderBoard can clear imageLoading while this coroutine
		// waits, which would break enumeration of the live dictionary.
		foreach(KeyValuePair<string,UITexture> detail in new Dictionary<string,UITexture>(info))
		{
			WWW www=new WWW("http://graph.facebook.com/"+detail.Key+"/picture?type=small");
			// Downloads run one at a time; the next starts only after this one finishes.
			yield return www;
			// A destroyed texture compares equal to null in Unity, so pictures for rows removed
			// meanwhile are discarded.
			if(detail.Value!=null)
				detail.Value.mainTexture=www.texture;
		}
	}

	public void ScaleDownPopUp(GameObject obj)
	{
		// Shrinks the popup to zero scale over half a second without deactivating it; the openers
		// tween it back to scale 1.
		TweenScale.Begin(obj,0.5f,Vector3.zero);
	}

	public void BtnBackToLobby()
	{
		// Clears the waiting indicators and resets the player's seat state before returning to the
		// main menu.
		appwarp.Instance.lableWaitIndicator.text=string.Empty;
		appwarp.Instance.spriteWaiting.SetActive(false);
		Main.Instance.ResetForLeftPlayer();
		gameState="MainMenuScreen";
		popUpBackToLobby.SetActive(false);
	}

	public void BtnCloceMenu()
	{
		popUpBackToLobby.SetActive(false);
	}
	
	void Update()
	{
		// Escape acts as back: each state closes its own screen and usually sets the state beneath
		// it, and cases that only break do nothing.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			switch(gameState)
			{
			case"MainMenuScreen":
				Application.Quit();break;
			case"CreatTableScreen":
				ScaleDownPopUp(MultiPlayerController.Instance.popUpCreatTable);
				gameState="MainMenuScreen";break;
			case"GamePlayScreen":
				popUpBackToLobby.SetActive(true);
				break;
			case "InviteScreen":gameState="GamePlayScreen";
				MultiPlayerController.Instance.scrollFBFriends.SetActive(false);break;
			case "MenuSettingScreen":gameState="MainMenuScreen";
				settingScreen.SetActive(false);break;
			case"MenuChipesScreen":break;
			case"MenuLeaderBoardScreen":BtnBackLeader();break;
			case"InGameInfoScreen":ScaleDownPopUp(infoScreen);gameState="GamePlayScreen";break;
			// Leaving About returns to the settings state, not the main menu.
			case"AboutGameScreen":ScaleDownPopUp(aboutGame);gameState="MenuSettingScreen";break;
			case"InGameSettingScreen":break;
			case"InGameThemesScreen":break;
			case"InGameChipesScreen":break;
			case"StaticRoomScreen":MultiPlayerController.Instance.BtnBackStaticRoomScreen();
				gameState="MainMenuScreen";break;
			case"PlayerInfoScreen":ScaleDownPopUp(playerInfoScreen);gameState="MainMenuScreen";break;
			case"DealerTipsScreen":ScaleDownPopUp(tipsScreen);gameState="GamePlayScreen";break;
			case"ChatScreen":chatScreen.SetActive(false);gameState="GamePlayScreen";break;
			}
		}
	}
}
