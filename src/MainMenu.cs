/*
 * Runs the main menu scene as a small state machine. Button handlers and the Escape key only write
 * CurrentMenuState, and UpdateGuiState, called from OnGUI, turns that number into the visible
 * panel whenever it changes. Settings, league locks, level progress and asset loading live on the
 * shared Globals object linked in Start, and the OnGUI refreshers repaint switches, sliders,
 * league buttons and level buttons from it on every GUI pass. Choosing a league asks Globals to
 * download its assets, and LateUpdate opens the level list once they have loaded. Starting a level
 * or practice sets flags that OnGUI and LateUpdate pass along in order, so the load screen is
 * switched on before the scene load begins.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour
{
	/// <summary>
	/// Menu screens. Handlers store them as plain ints in CurrentMenuState, so these values must
	/// match the switch in UpdateGuiState and the Escape checks in Update.
	/// </summary>
	private enum GameMenuState
	{
		MAIN_MENU  = 0,
		GAME_SELECT = 1,
		LEAGUE_PANEL = 2,
		OPTIONS = 3,
		CREDITS = 4,
		LEVEL_BY_LEVEL = 5,
		PRACTICE = 6,
		COINSHOP = 7
	}

	public bool bAdmobCreated = false;
	private double AdmobBannerChkTime = 0.0f;


	/// <summary>
	/// Public, but Start overwrites it with the Globals component of the object named "Global" when
	/// that object exists.
	/// </summary>
	public Globals mGlobals;
	public GameObject MainMenuPanel;
	public GameObject GameSelectPanel;
	public GameObject LeaguePanel;
	public GameObject OptionsPanel;
	public GameObject CreditsPanel;
	public GameObject LevelByLevelPanel;
	public GameObject Loadscreen;
	public GameObject CoinShopPanel;
	public GameObject DownloadPanel;
	public GameObject MessagePanel;
	public MessageBoxHelper MSGHelper;
	
	
	
	
	/// <summary>
	/// Load handoff flags. bEnableLoadscreen asks OnGUI to show the load screen. OnGUI then sets
	/// the matching Displayed flag, and a later OnGUI pass turns that into bLoadgame or
	/// bLoadpractice. Those two stay set once raised, so LateUpdate acts on them every frame.
	/// </summary>
	private bool bEnableLoadscreen = false;
	private bool bLoadLevelDisplayed = false;
	private bool bLoadpracticeDisplayed = false;
	private bool bLoadgame = false;
	private bool bLoadpractice = false;
	

	
	/// <summary>
	/// Labels and picture of the level list, filled by the OnMode_ handlers for the chosen league.
	/// </summary>
	public UILabel currleagueDesc;
	public UILabel currleagueName;
	public UISlicedSprite currLeagueImage;
	public AudioSource mainMusic;
	
	/// <summary>
	/// OldCurrentMenuState starts at -1, which matches no state, so the first UpdateGuiState call
	/// always applies the panel layout for CurrentMenuState.
	/// </summary>
	public int CurrentMenuState = 0;
	public int OldCurrentMenuState = -1;
	/// <summary>
	/// Set when a league download is requested. LateUpdate clears it and opens the level list once
	/// Globals reports the assets loaded.
	/// </summary>
	public bool ligaButtonPressed = false;
	
	
	
	/// <summary>
	/// Lock overlay and coin badge for each buyable league. UpdateLeagueSelector shows both while
	/// the league's LeagueLock slot is not 1.
	/// </summary>
	public GameObject Lock_tanker;
	public GameObject Lock_tanker_Coin;
	public GameObject Lock_delivery;
	public GameObject Lock_delivery_Coin;
	public GameObject Lock_long;
	public GameObject Lock_long_Coin;
	public GameObject Lock_longxx;
	public GameObject Lock_longxx_Coin;
	
	 /// <summary>
	 /// Coin price of one league unlock. The four lock-button handlers check it against userCoinNum
	 /// and pass it to SpendTapPoints.
	 /// </summary>
	 int LIGA_UNLOCK_COST = 25000;
	
	
	
	
	
	/// <summary>
	/// State that BackToPrevScene returns to. Every coin-shop entry point overwrites it with the
	/// current state before switching, so this default only matters if BackToPrevScene runs before
	/// any of them.
	/// </summary>
	private int backGameState = (int) GameMenuState.COINSHOP;
	
	/// <summary>
	/// Pads the level to two digits: league 2, level 5 gives "liga2_level05".
	/// </summary>
	public string GetLevelName(int liga,int level)
	{
		return string.Format("liga{0}_level{1:00}",liga,level);
	}
	
	
	public void initIadBanner()
	{
	}
	
	void OnBannerClicked()
	{
	}
	
	void OnBannerLoaded()
	{
	}
	
	
	/// <summary>
	/// Resets to the main menu, links Globals, classifies the screen shape and, when returning from
	/// a level or league, reopens the matching screen.
	/// </summary>
	void Start ()
	{

		this.CurrentMenuState = (int) GameMenuState.MAIN_MENU;
		
		GameObject go = GameObject.Find("Global");
		
		if (go)
		{	
			mGlobals = go.GetComponent<Globals>();	
		}
		
		if (mGlobals)
		{
			Debug.Log ("screenResulution:" + Screen.width.ToString() + "-" + Screen.height.ToString());
			// Width over height as a float. Anything above 1.71 sets bIphone5, for example
			// 1136x640 gives 1.775. The next two checks are exact equalities: 960x640 gives 1.5
			// and sets bNormal, and a ratio of 1.6 sets b16per10. Any other ratio clears all three
			// flags.
			float currScreenRes = (float) Screen.width/Screen.height;
			
			if (currScreenRes > (1.66f+0.05f))
			{
				mGlobals.bIphone5 = true;
				mGlobals.bNormal = false;
				mGlobals.b16per10 = false;
			}else
			if (currScreenRes == 1.5f)
			{	
				mGlobals.bNormal = true;
				mGlobals.bIphone5 = false;	
				mGlobals.b16per10 = false;
			}else
			if (currScreenRes == 1.6f)
			{
				mGlobals.bNormal = false;
				mGlobals.bIphone5 = false;	
				mGlobals.b16per10 = true;
			}else
			{
				mGlobals.bNormal = false;
				mGlobals.bIphone5 = false;	
				mGlobals.b16per10 = false;
			}
			
			// Reopens the level list for CurrentLiga. UpdateLevelByLevelSelectorScreen also
			// restarts that league's asset load and resets the chosen level to 1. Only
			// bNextLigaReturn is cleared here.
			if (mGlobals.bNextlevelreturn)
			{
				CurrentMenuState = (int) GameMenuState.LEVEL_BY_LEVEL;
				UpdateLevelByLevelSelectorScreen();
			}
			if (mGlobals.bNextLigaReturn)
			{
				CurrentMenuState = (int) GameMenuState.LEAGUE_PANEL;
				UpdateLeagueSelector();
				mGlobals.bNextLigaReturn = false;
			}
			// Hands this scene's download panel, message panel and helper to Globals, and marks
			// the main menu as active.
			mGlobals.DownloadScreen = DownloadPanel;
			mGlobals.MessagePanel = MessagePanel;
			mGlobals.msgHelper = MSGHelper;
			mGlobals.IsMainMenu = true;
		}
		
		
		// The ad banner is created unless the player has bought coins.
		if (!mGlobals.bCoinBuyed)
		AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, AdMobAdPlacement.BOTTOM_CENTER);

		
		
	}
	
	public void iadBannerHide()
	{
	}

	
	/// <summary>
	/// Closes the shared message panel through Globals.
	/// </summary>
	public void MessagePanelClose()
	{
		mGlobals.GlobalMessagePanelClose();
	}
	

	/// <summary>
	/// Keeps the music volume in step with the 0-100 setting and maps Escape to one step back. For
	/// example, a MusicValue of 40 gives a volume of 0.4.
	/// </summary>
	void Update()
	{
		if (mainMusic && mGlobals)
		{
			mainMusic.volume = mGlobals.MusicValue / 100.0f; 
		}
		
		
		// Escape is ignored while assets are loading. Here Credits go back to the main menu, while
		// CreditsClose goes to Options. On the main menu Escape quits, and in the coin shop or
		// practice it does nothing.
		if (Input.GetKeyDown(KeyCode.Escape)  && !mGlobals.bAssetsBeginLoading)
		{
			if (CurrentMenuState == (int)GameMenuState.GAME_SELECT)
			{	
				BackToMainMenu();
				return;
			}else
			if (CurrentMenuState == (int)GameMenuState.LEAGUE_PANEL)
			{
				BackToGameSelector();
				return;
			}else
			if (CurrentMenuState == (int)GameMenuState.LEVEL_BY_LEVEL)
			{
				BackToMainLevelSelector();
				return;
			}else 
			if (CurrentMenuState == (int)GameMenuState.OPTIONS)
			{
				BackToMainMenu();
				return;
			}else
			if (CurrentMenuState == (int)GameMenuState.CREDITS)
			{
				BackToMainMenu();
				return;
			}else
			if (CurrentMenuState == (int)GameMenuState.MAIN_MENU)
				Application.Quit();
			
				
		}
		
	}
	
	/// <summary>
	/// Toggles the quality level: at level 3 it switches to 1, and at any other level it switches
	/// to 3.
	/// </summary>
	private void DisableShadow()
	{
		int qlevel = QualitySettings.GetQualityLevel();
		
		if (qlevel == 3)
		{
			QualitySettings.SetQualityLevel(1, true);	
		}else
		{
			QualitySettings.SetQualityLevel(3, true);
		}
	}
	
	
	
	
	/// <summary>
	/// Opens the offer wall for earning free coins.
	/// </summary>
	void OnFreeCoinButtonClicked()
	{
		TapjoyPlugin.ShowOffersWithCurrencyID("YOUR_TAPJOY_CURRENCY_ID", true);	
	}
	
	
	/// <summary>
	/// Opens the store's developer page and logs the click, but only when Globals is linked.
	/// </summary>
	void OnClick_MoreGame()
	{
		if (mGlobals)
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Quaderio+Productions");	
			mGlobals.SendFlurryEvent("moregames_click",null);
		}
	}
	
	/// <summary>
	/// Only the state changes here; the panels switch on the next OnGUI pass.
	/// </summary>
	void OnClick_Options()
	{
		CurrentMenuState = (int)GameMenuState.OPTIONS;

	}
	
	void OnClick_Play()
	{
		
		
		
		CurrentMenuState = (int)GameMenuState.GAME_SELECT; 
		
	}
	
	/// <summary>
	/// Opens the league screen for league play and logs the control setup. Control is "accelerator"
	/// when the accelerator is on, else "manual". Hand is "right" when player_leftControl is set,
	/// else "left".
	/// </summary>
	void OnClick_Gspanel_League()
	{
		CurrentMenuState = (int) GameMenuState.LEAGUE_PANEL; 
		mGlobals.bPracticeModeEnabled = false;
		if (mGlobals)
		{
			mGlobals.ShowPlayHavenPlacement("truck_selector","cy_truck_selector");
			Dictionary<string, string> articleParams = new Dictionary<string, string>();
			
			string control = "manual";
			string hand = "left";
			
			if (mGlobals.player_EnableAccelerator) control = "accelerator";
			if (mGlobals.player_leftControl) hand = "right";
			
			
			articleParams.Add("control", control);
			articleParams.Add("hand",hand);
			
			mGlobals.SendFlurryEvent("driverleague_click",articleParams);
		}
	}
	
	/// <summary>
	/// Same league screen, but with practice mode on. UpdateLeagueSelector then treats every league
	/// as unlocked and undimmed, and the OnMode_ handlers start practice instead of a download.
	/// </summary>
	void OnClick_Gspanel_practice()
	{
		CurrentMenuState = (int) GameMenuState.LEAGUE_PANEL; 
		mGlobals.bPracticeModeEnabled = true;
		if (mGlobals)
		{
			
			mGlobals.ShowPlayHavenPlacement("truck_selector","cy_truck_selector");
			
			Dictionary<string, string> articleParams = new Dictionary<string, string>();
			
			string control = "manual";
			string hand = "left";
			
			if (mGlobals.player_EnableAccelerator) control = "accelerator";
			if (mGlobals.player_leftControl) hand = "right";
			articleParams.Add("control", control);
			articleParams.Add("hand",hand);
			
			mGlobals.SendFlurryEvent("practice_click",articleParams);
		}
	}
	
	
	
	
	
	
	/// <summary>
	/// Hides the level list and asks OnGUI for the load screen; LateUpdate loads the level later.
	/// The event name puts the league in the {1} slot, so league 2, level 5 gives
	/// "truck2_level_5_start".
	/// </summary>
	void LoadleagueGame()
	{
		LevelByLevelPanel.SetActive(false);
		bEnableLoadscreen = true;
		string lvltype = string.Format("truck{1}_level_{0}_start",mGlobals.CurreltLevel,mGlobals.CurrentLiga);
		mGlobals.SendFlurryEvent(lvltype,null);
		
	}
	
	/// <summary>
	/// Each LevelNClick ignores taps on locked levels, then stores N as the chosen level and starts
	/// the load.
	/// </summary>
	void Level10Click()
	{
		if (isLockedLevel(10)) return;
		mGlobals.CurreltLevel = 10;
		LoadleagueGame();
	}
	
	void Level9Click()
	{
		if (isLockedLevel(9)) return;
		mGlobals.CurreltLevel = 9;
		LoadleagueGame();
	}
	
	void Level8Click()
	{
		if (isLockedLevel(8)) return;
		mGlobals.CurreltLevel = 8;
		LoadleagueGame();
	}
	
	void Level7Click()
	{
		if (isLockedLevel(7)) return;
		mGlobals.CurreltLevel = 7;
		LoadleagueGame();
	}
	
	void Level6Click()
	{
		if (isLockedLevel(6)) return;
		mGlobals.CurreltLevel = 6;
		LoadleagueGame();
	}
	
	void Level5Click()
	{
		if (isLockedLevel(5)) return;
		mGlobals.CurreltLevel = 5;
		LoadleagueGame();
	}
	
	void Level4Click()
	{
		if (isLockedLevel(4)) return;
		mGlobals.CurreltLevel = 4;
		LoadleagueGame();
	}
	
	void Level3Click()
	{
		if (isLockedLevel(3)) return;
		mGlobals.CurreltLevel = 3;
		LoadleagueGame();
	}
	
	void Level2Click()
	{
		if (isLockedLevel(2)) return;
		mGlobals.CurreltLevel = 2;
		LoadleagueGame();
	}
	
	void Level1Click()
	{
		if (isLockedLevel(1)) return;
		mGlobals.CurreltLevel = 1;
		LoadleagueGame();
	}
	
	/// <summary>
	/// Turns off accelerator control. UpdateOptionsGui mirrors the flag onto both switches on the
	/// next GUI pass.
	/// </summary>
	void KormanyOn()
	{
		mGlobals.player_EnableAccelerator = false;
	}
	
	void AcceleratorOn()
	{
		mGlobals.player_EnableAccelerator = true;
	}
	
	
	/// <summary>
	/// Credits are reached from Options, so CreditsClose returns to OPTIONS while OptionsClose
	/// returns to the main menu.
	/// </summary>
	void OpenCredits()
	{
		CurrentMenuState = (int) GameMenuState.CREDITS;
	}
	
	void OptionsClose()
	{
		CurrentMenuState = (int) GameMenuState.MAIN_MENU;
	}
	
	void CreditsClose()
	{
		CurrentMenuState = (int) GameMenuState.OPTIONS;
	}
	
	/// <summary>
	/// Clears player_leftControl. UpdateOptionsGui shows it on the LeftControl switch and its
	/// inverse on RightControl.
	/// </summary>
	void RightContollOn()
	{
		mGlobals.player_leftControl = false;
	}
	
	void LeftControlOn()
	{
		mGlobals.player_leftControl = true;
	}
	
	
	/// <summary>
	/// Reopens the current league's screen by resetting the chosen level to 1 and calling that
	/// league's OnMode_ handler. A CurrentLiga outside 1 to 5 does nothing.
	/// </summary>
	void UpdateLevelByLevelSelectorScreen()
	{
		switch(mGlobals.CurrentLiga)
		{
			case 1:
				mGlobals.CurreltLevel = 1;
				OnMode_Novice();
				
				break;
			case 2:
				mGlobals.CurreltLevel = 1;
				OnMode_Tanker();
				
				break;
			case 3:
				mGlobals.CurreltLevel = 1;
				OnMode_Delivery();
				
				break;
			case 4:
				mGlobals.CurreltLevel = 1;
				OnMode_Long();
				
				break;
			case 5:
				mGlobals.CurreltLevel = 1;
				OnMode_XXL();
				
				break;			
		}
	}
	
	/// <summary>
	/// Selects league 1. It does nothing, not even logging, while a message panel is open or assets
	/// are loading. Outside practice it points Globals at the league's asset bundle, starts the
	/// download and fills the level-list labels; LateUpdate switches to the list later. In practice
	/// it goes straight to the load screen and the practice scene.
	/// </summary>
	void OnMode_Novice()
	{
		if (mGlobals.bMessagePanelOpened) return;		
		if (mGlobals.bAssetsBeginLoading)
		{
			return;
		}
		mGlobals.CurrentLiga = 1;
		
		
		if (!mGlobals.bPracticeModeEnabled)
		{
			
			mGlobals.url = "https://assets.truckgame.example/liga01.unity3d";
			mGlobals.loadWWWAssets(1);
			ligaButtonPressed = true;
			
			currleagueDesc.text = "Speedy is the the ideal truck for beginners. Not a long one, 2 axis and 6 wheels only. This is the best way to learn how to drive and park a normal size truck.";			
			currleagueName.text = "Novice league - select your level to play"; 
				
			currLeagueImage.spriteName = "truck_small_speedy";
		}else
		{
			// PRACTICE hides every menu panel in UpdateGuiState, leaving only the load screen that
			// OnGUI turns on.
			CurrentMenuState
				= (int) GameMenuState.PRACTICE;
			LevelByLevelPanel.SetActive(false);
			bEnableLoadscreen = true;
			bLoadpracticeDisplayed = true;
		}
		mGlobals.SendFlurryEvent("novice_truck",null);
	}
	
	
	/// <summary>
	/// League 2, with the same guards and steps as OnMode_Novice.
	/// </summary>
	void OnMode_Tanker()
	{
		if (mGlobals.bMessagePanelOpened) return;
		if (mGlobals.bAssetsBeginLoading)
		{
			return;
		}
		mGlobals.CurrentLiga = 2;
		
		if (!mGlobals.bPracticeModeEnabled)
		{
			
			mGlobals.url="https://assets.truckgame.example/liga02.unity3d";
			mGlobals.loadWWWAssets(2);
			ligaButtonPressed = true;
			
			currleagueDesc.text = "This is a tanker truck for fuel delivery. 3 axis and 10 wheels, but it's still easy to drive and park to any of the target points!";
			currleagueName.text = "Tanker truck league - select your level to play"; 
			currLeagueImage.spriteName = "truck_small_tanker";
		}else
		{
			CurrentMenuState	= (int) GameMenuState.PRACTICE;
			LevelByLevelPanel.SetActive(false);
			bEnableLoadscreen = true;
			bLoadpracticeDisplayed = true;
		}
		mGlobals.SendFlurryEvent("tanker_truck",null);
	}
	
	
	/// <summary>
	/// League 5, with the same guards and steps as OnMode_Novice.
	/// </summary>
	void OnMode_XXL()
	{
		if (mGlobals.bMessagePanelOpened) return;
		if (mGlobals.bAssetsBeginLoading)
		{
			return;
		}
		mGlobals.CurrentLiga = 5;
		
		
		if (!mGlobals.bPracticeModeEnabled)
		{
			
			mGlobals.url="https://assets.truckgame.example/liga05.unity3d"; 
			mGlobals.loadWWWAssets(5);
			ligaButtonPressed = true;
			
			currleagueDesc.text = "This is the longest truck you can choose in Truck Sim. This monster has 6 axis and not less than 22 wheels! Are you ready to drive and park this huge vehicle? We recommend it to really experienced and brave drivers!";
			currleagueName.text = "XXL truck league - select your level to play"; 
			currLeagueImage.spriteName = "truck_small_amahaxxl";
		}else
		{
			CurrentMenuState
				= (int) GameMenuState.PRACTICE;
			LevelByLevelPanel.SetActive(false);
			bEnableLoadscreen = true;
			bLoadpracticeDisplayed = true;
		}
		mGlobals.SendFlurryEvent("xxl_truck",null);
	}
	
	/// <summary>
	/// League 4, with the same guards and steps as OnMode_Novice.
	/// </summary>
	void OnMode_Long()
	{
		if (mGlobals.bMessagePanelOpened) return;
		if (mGlobals.bAssetsBeginLoading)
		{
			return;
		}
		mGlobals.CurrentLiga = 4;
		if (!mGlobals.bPracticeModeEnabled)
		{
			
			mGlobals.url="https://assets.truckgame.example/liga04.unity3d";
			mGlobals.loadWWWAssets(4);
			ligaButtonPressed = true;
			
			currleagueDesc.text = "This truck is for more experienced drivers only. This is a classic truck with a 2-axis trailer attached. The whole vehicle is really long and can only be controlled with accuracy.";
			currleagueName.text = "Long truck league - select your level to play"; 
			currLeagueImage.spriteName = "truck_small_ququtrans";
		}else
		{
			CurrentMenuState	= (int) GameMenuState.PRACTICE;
			LevelByLevelPanel.SetActive(false);
			bEnableLoadscreen = true;
			bLoadpracticeDisplayed = true;
		}
		mGlobals.SendFlurryEvent("long_truck",null);
	}

	/// <summary>
	/// League 3, with the same guards and steps as OnMode_Novice.
	/// </summary>
	void OnMode_Delivery()
	{
		if (mGlobals.bMessagePanelOpened) return;
		if (mGlobals.bAssetsBeginLoading)
		{
			return;
		}
		mGlobals.CurrentLiga = 3;
		
		if (!mGlobals.bPracticeModeEnabled)
		{
			mGlobals.url= "https://assets.truckgame.example/liga03.unity3d";
			mGlobals.loadWWWAssets(3);
			ligaButtonPressed = true;
			
			currleagueDesc.text = "This is a more serious truck for experienced drivers, with a 2-axis trailer attached to the main vehicle. Take into consideration that the cargo makes the vehicle longer and harder to park on tighter targets.";
			currleagueName.text = "Delivery league - select your level to play"; 
			currLeagueImage.spriteName = "truck_small_expressrunner";
		}else
		{
			CurrentMenuState	= (int) GameMenuState.PRACTICE;
			LevelByLevelPanel.SetActive(false);
			bEnableLoadscreen = true;
			bLoadpracticeDisplayed = true;
		}
		mGlobals.SendFlurryEvent("delivery_truck",null);
	}
	
	/// <summary>
	/// Copies the sensitivity slider into Globals unscaled. The music and effects handlers below
	/// scale their slider's 0-1 value to 0-100, so 0.75 becomes 75.
	/// </summary>
	void  OnSliderChangesen()
	{
		GameObject go = GameObject.Find("Slider_sen");
		
		if (go)
		{
			UISlider ss = go.GetComponent<UISlider>();
			if (ss)
			{
				mGlobals.accSenssitivity  = ss.sliderValue;
			}

		}
	}
	
	void OnSliderChangemusic()
	{
		GameObject go = GameObject.Find("Slider_music");
		if (go)
		{
			UISlider ss = go.GetComponent<UISlider>();
			if (ss)
			{
				mGlobals.MusicValue = ss.sliderValue * 100.0f;
			}
		}
	}
	

	void OnSliderChangesfx()
	{
		GameObject go = GameObject.Find("Slider_sfx");
		if (go)
		{
			UISlider ss = go.GetComponent<UISlider>();
			if (ss)
			{
				mGlobals.SoundFxValue = ss.sliderValue * 100.0f;
			}
		}
	}
	
	/// <summary>
	/// Also saves Globals and shows the main menu placement. The steps back to the game selector
	/// and league screen only change the state.
	/// </summary>
	private void BackToMainMenu()
	{	
		this.CurrentMenuState = (int)GameMenuState.MAIN_MENU;
		if (mGlobals)
		{
			mGlobals.Save();
			mGlobals.ShowPlayHavenPlacement("main_menu", "cy_main_menu");
		}
	}
	
	private void BackToGameSelector()
	{
		this.CurrentMenuState = (int)GameMenuState.GAME_SELECT;
	}
	
	private void BackToMainLevelSelector()
	{
		this.CurrentMenuState = (int)GameMenuState.LEAGUE_PANEL;
	}
	
	
	/// <summary>
	/// Runs on every GUI pass: applies any state change to the panels, refreshes the options, level
	/// list and league buttons, and moves the load handoff one step forward.
	/// </summary>
	void OnGUI()
	{
		UpdateGuiState();
		UpdateOptionsGui();
		
		UpdateLevelByLevelSelector();
		UpdateLeagueSelector();
		
		// These run before the block below, so a flag that block sets only becomes bLoadgame or
		// bLoadpractice on a later OnGUI call, after the load screen has been switched on.
		if (bLoadLevelDisplayed) bLoadgame = true;
		if (bLoadpracticeDisplayed) bLoadpractice = true;
		
		if (bEnableLoadscreen)
		{
			bEnableLoadscreen = false;
			Loadscreen.SetActive(true);
			// The state decides which Displayed flag a pending load screen sets; practice handlers
			// have already set theirs.
			if (CurrentMenuState == (int) GameMenuState.PRACTICE)
				bLoadpracticeDisplayed = true;
			else bLoadLevelDisplayed = true;
		}
	}
	
	
	
	/// <summary>
	/// First opens the level list once a requested league download has finished, then carries out
	/// any pending level or practice load.
	/// </summary>
	void LateUpdate()
	{
		
		
		
		if (mGlobals && ligaButtonPressed && mGlobals.bAssetsLoaded)
		{	
			CurrentMenuState = (int) GameMenuState.LEVEL_BY_LEVEL;
			ligaButtonPressed = false;
		}
		
		
		// ActualLevelName is written every frame while bLoadgame is set. The scene loads only once
		// bAssetsLoaded is true, so a level started before its league finishes downloading waits
		// here.
		if (bLoadgame)
		{
			string levelname =  GetLevelName(mGlobals.CurrentLiga, mGlobals.CurreltLevel );
			if (mGlobals)
			mGlobals.ActualLevelName = levelname;
			if (mGlobals.bAssetsLoaded)
			{
				Application.LoadLevel(levelname);
			}
		}
		
		// Practice loads the single "liga0_practice" scene, whatever league was picked.
		if (bLoadpractice)
		{
			Application.LoadLevel("liga0_practice");
			if (mGlobals)
			mGlobals.ActualLevelName = "liga0_practice";
		}
	}
	
	
	
	/// <summary>
	/// Pushes the Globals settings into the options widgets on every GUI pass, so they show changes
	/// made elsewhere. Each widget is found by name and skipped when absent.
	/// </summary>
	void UpdateOptionsGui()
	{
		if (mGlobals)
		{
		
			// The accelerator switch shows the flag, and the steering switch shows its inverse.
			if (mGlobals.player_EnableAccelerator  == true )
			{
				GameObject accOnoff =  GameObject.Find("acceleratorOnOF");
				if (accOnoff)
				accOnoff.GetComponent<SwichImage>().swichOn(mGlobals.player_EnableAccelerator);
				
				
				GameObject kormanyOnoff =  GameObject.Find("kormanyOnOf");
				if (kormanyOnoff)
				kormanyOnoff.GetComponent<SwichImage>().swichOn(!mGlobals.player_EnableAccelerator);

			}
			
			if (mGlobals.player_EnableAccelerator  == false )
			{
				GameObject accOnoff =  GameObject.Find("acceleratorOnOF");
				if (accOnoff)
				accOnoff.GetComponent<SwichImage>().swichOn(mGlobals.player_EnableAccelerator);
				
				
				GameObject kormanyOnoff =  GameObject.Find("kormanyOnOf");
				if (kormanyOnoff)
				kormanyOnoff.GetComponent<SwichImage>().swichOn(!mGlobals.player_EnableAccelerator);

			}
			
			
			
			GameObject lefthandOnoff =  GameObject.Find("LeftControl");
			if (lefthandOnoff)
				lefthandOnoff.GetComponent<SwichImage>().swichOn(mGlobals.player_leftControl);
			GameObject RighthandOnoff =  GameObject.Find("RightControl");
			if (RighthandOnoff)
				RighthandOnoff.GetComponent<SwichImage>().swichOn(!mGlobals.player_leftControl);
			
			
			
			GameObject slidergo = GameObject.Find("Slider_sen");
			if (slidergo)
			{
				UISlider ss = slidergo.GetComponent<UISlider>();
				if (ss)
				{
					ss.sliderValue = mGlobals.accSenssitivity;
				}
			}
			
			slidergo = GameObject.Find("Slider_music");
			if (slidergo)
			{
				UISlider ss = slidergo.GetComponent<UISlider>();
				if (ss)
				{
					// Music is stored as 0-100 and the slider uses 0-1, so a MusicValue of 75 sets
					// the slider to 0.75.
					ss.sliderValue = mGlobals.MusicValue / 100.0f;
				}
			}
			
			slidergo = GameObject.Find("Slider_sfx");
			if (slidergo)
			{
				UISlider ss = slidergo.GetComponent<UISlider>();
				if (ss)
				{
					ss.sliderValue = mGlobals.SoundFxValue / 100.0f;
				}
			}	
			
		}
		
	}
	
	/// <summary>
	/// Refreshes the league screen while it is shown. Liga buttons are disabled during an asset
	/// load. Each league button is dimmed to 40% gray unless its loadedgameLeague slot holds 3 or
	/// practice mode is on. Lock overlays and colliders follow LeagueLock, where 1 means unlocked.
	/// </summary>
	void UpdateLeagueSelector()
	{
		if (mGlobals)
		{
			if (CurrentMenuState == (int) GameMenuState.LEAGUE_PANEL)
			{
				
				if (mGlobals.bAssetsBeginLoading && LeaguePanel)
				{
					LeaguePanel.GetComponent<LigaSelectorHelper>().DisableLigaButtons();
				
				}
				
				if (!mGlobals.bAssetsBeginLoading && LeaguePanel)
				{
					LeaguePanel.GetComponent<LigaSelectorHelper>().EnableLigaButtons();
				}
				
				
				
				// loadedgameLeague is indexed by league minus 1: slot 0 is Novice, 1 Tanker, 2
				// Delivery, 3 Long and 4 XXL, matching the CurrentLiga values the OnMode_ handlers
				// set.
				if (mGlobals.loadedgameLeague[1] != 3 && !mGlobals.bPracticeModeEnabled)
				{
					GameObject goy = GameObject.Find("TankerButton");
					if (goy)
					{
						UIImageButton imgbutton = goy.GetComponent<UIImageButton>();
						if (imgbutton)
						{
							UIWidget wid = imgbutton.target;
							if (wid)
							{
								wid.color =  new Color(0.4f,0.4f,0.4f,1.0f);
							}
						}	
					}
				}else
				{
					GameObject goy = GameObject.Find("TankerButton");
					if (goy)
					{
						UIImageButton imgbutton = goy.GetComponent<UIImageButton>();
						if (imgbutton)
						{
							UIWidget wid = imgbutton.target;
							if (wid)
							{
								wid.color =  new Color(1.0f,1.0f,1.0f,1.0f);
							}
						}
					
					}
				}
				
				if (mGlobals.loadedgameLeague[0] != 3 && !mGlobals.bPracticeModeEnabled)
				{
					GameObject goy = GameObject.Find("NoviceButton");
					if (goy)
					{
						UIImageButton imgbutton = goy.GetComponent<UIImageButton>();
						if (imgbutton)
						{
							UIWidget wid = imgbutton.target;
							if (wid)
							{
								wid.color =  new Color(0.4f,0.4f,0.4f,1.0f);
							}
						}
					}
				}else
				{
					GameObject goy = GameObject.Find("NoviceButton");
					if (goy)
					{
						UIImageButton imgbutton = goy.GetComponent<UIImageButton>();
						if (imgbutton)
						{
							UIWidget wid = imgbutton.target;
							if (wid)
							{
								wid.color =  new Color(1.0f,1.0f,1.0f,1.0f);
							}
						}					
					}			
				}
				
				if (mGlobals.loadedgameLeague[2] != 3 && !mGlobals.bPracticeModeEnabled)
				{
					GameObject goy = GameObject.Find("DeliveryButton");
					if (goy)
					{
						UIImageButton imgbutton = goy.GetComponent<UIImageButton>();
						if (imgbutton)
						{
							UIWidget wid = imgbutton.target;
							if (wid)
							{
								wid.color =  new Color(0.4f,0.4f,0.4f,1.0f);
							}
						}					
					}
				}else
				{
					GameObject goy = GameObject.Find("DeliveryButton");
					if (goy)
					{
						UIImageButton imgbutton = goy.GetComponent<UIImageButton>();
						if (imgbutton)
						{
							UIWidget wid = imgbutton.target;
							if (wid)
							{
								wid.color =  new Color(1.0f,1.0f,1.0f,1.0f);
							}
						}					
					}
				}
				
				if (mGlobals.loadedgameLeague[3] != 3 && !mGlobals.bPracticeModeEnabled)
				{
					GameObject goy = GameObject.Find("LongButton");
					if (goy)
					{
						UIImageButton imgbutton = goy.GetComponent<UIImageButton>();
						if (imgbutton)
						{
							UIWidget wid = imgbutton.target;
							if (wid)
							{
								wid.color =  new Color(0.4f,0.4f,0.4f,1.0f);
							}
						}					
					}
				}else
				{
					GameObject goy = GameObject.Find("LongButton");
					if (goy)
					{
						UIImageButton imgbutton = goy.GetComponent<UIImageButton>();
						if (imgbutton)
						{
							UIWidget wid = imgbutton.target;
							if (wid)
							{
								wid.color =  new Color(1.0f,1.0f,1.0f,1.0f);
							}
						}					
					}
				}
				
				if (mGlobals.loadedgameLeague[4] != 3 && !mGlobals.bPracticeModeEnabled)
				{
					GameObject goy = GameObject.Find("XXLButton");
					if (goy)
					{
						UIImageButton imgbutton = goy.GetComponent<UIImageButton>();
						if (imgbutton)
						{
							UIWidget wid = imgbutton.target;
							if (wid)
							{
								wid.color =  new Color(0.4f,0.4f,0.4f,1.0f);
							}
						}					
					}
				}else
				{
					GameObject goy = GameObject.Find("XXLButton");
					if (goy)
					{
						UIImageButton imgbutton = goy.GetComponent<UIImageButton>();
						if (imgbutton)
						{
							UIWidget wid = imgbutton.target;
							if (wid)
							{
								wid.color =  new Color(1.0f,1.0f,1.0f,1.0f);
							}
						}
					}
				}
				
				
				
				
				//Tanker Lock
				if (mGlobals.LeagueLock[1] == 1 || mGlobals.bPracticeModeEnabled)
				{
					// LeagueLock uses the same league-minus-1 index, so slot 1 is the Tanker
					// league, and Novice's slot 0 is never checked. Colliders are only switched
					// when no asset load is running, so during a load each button keeps its last
					// collider state.
					if (Lock_tanker)
					Lock_tanker.SetActive(false);
					if (Lock_tanker_Coin)
					Lock_tanker_Coin.SetActive(false);
					
					GameObject goytanker = GameObject.Find("TankerButton");
					if (goytanker && !mGlobals.bAssetsBeginLoading)
					{
						goytanker.GetComponent<BoxCollider>().enabled = true;
					}
				}else
				{
					if (Lock_tanker)
					Lock_tanker.SetActive(true);
					if (Lock_tanker_Coin)
					Lock_tanker_Coin.SetActive(true);
					
				
					GameObject goytanker = GameObject.Find("TankerButton");
					if (goytanker && !mGlobals.bAssetsBeginLoading)
					{
						goytanker.GetComponent<BoxCollider>().enabled = false;
					}
					
				}
				
				
				//Delivery Lock
				if (mGlobals.LeagueLock[2] == 1 || mGlobals.bPracticeModeEnabled)
				{
					if (Lock_delivery)
					Lock_delivery.SetActive(false);
					if (Lock_delivery_Coin)
					Lock_delivery_Coin.SetActive(false);
					
					GameObject goydelivery = GameObject.Find("DeliveryButton");
					if (goydelivery && !mGlobals.bAssetsBeginLoading)
					{
						goydelivery.GetComponent<BoxCollider>().enabled = true;
					}
				}else
				{
					if (Lock_delivery)
					Lock_delivery.SetActive(true);
					if (Lock_delivery_Coin)
					Lock_delivery_Coin.SetActive(true);
					

					GameObject goydelivery = GameObject.Find("DeliveryButton");
					if (goydelivery && !mGlobals.bAssetsBeginLoading)
					{
						goydelivery.GetComponent<BoxCollider>().enabled = false;
					}
				}
				
				//Long Lock
				if (mGlobals.LeagueLock[3] == 1 || mGlobals.bPracticeModeEnabled)
				{
					if (Lock_long)
					Lock_long.SetActive(false);
					if (Lock_long_Coin)
					Lock_long_Coin.SetActive(false);
					

					GameObject goylong = GameObject.Find("LongButton");
					if (goylong && !mGlobals.bAssetsBeginLoading)
					{
						goylong.GetComponent<BoxCollider>().enabled = true;
					}
				}else
				{
					if (Lock_long)
					Lock_long.SetActive(true);
					if (Lock_long_Coin)
					Lock_long_Coin.SetActive(true);
					
					GameObject goylong = GameObject.Find("LongButton");
					if (goylong && !mGlobals.bAssetsBeginLoading)
					{
						goylong.GetComponent<BoxCollider>().enabled = false;
					}
				}
				
				//LongLong Lock
				if (mGlobals.LeagueLock[4] == 1  || mGlobals.bPracticeModeEnabled)
				{
					if (Lock_longxx)
					Lock_longxx.SetActive(false);
					if (Lock_longxx_Coin)
					Lock_longxx_Coin.SetActive(false);
					
					
					GameObject goylongxx = GameObject.Find("XXLButton");
					if (goylongxx && !mGlobals.bAssetsBeginLoading)
					{
						goylongxx.GetComponent<BoxCollider>().enabled = true;
					}
				}else
				{
					if (Lock_longxx)
					Lock_longxx.SetActive(true);
					if (Lock_longxx_Coin)
					Lock_longxx_Coin.SetActive(true);
					
					
					GameObject goylongxx = GameObject.Find("XXLButton");
					if (goylongxx && !mGlobals.bAssetsBeginLoading)
					{
						goylongxx.GetComponent<BoxCollider>().enabled = false;
					}
				}
			}
			
		}
	}
	
	/// <summary>
	/// Shows the ten level buttons of the current league while the level list is open, reading
	/// progress and stars from Globals with zero-based indexes.
	/// </summary>
	void UpdateLevelByLevelSelector()
	{
		
		if (mGlobals)
		{
			if (CurrentMenuState == (int) GameMenuState.LEVEL_BY_LEVEL)
			{
				
				for (int i=0; i < 10; i++)
				{
					string levelstring = string.Format("Level{0}",i+1);
					
					GameObject go = GameObject.Find(levelstring);
					
					if (go)
					{
						bool bSelected = false;
						bool bLocked = true;
						
						LevelByLevelButtonHelper lbhelper = go.GetComponent<LevelByLevelButtonHelper>();
						
						// A level is unlocked only when its gameLeague entry is 1. For league 3
						// with level 4 chosen, the button Level4 reads gameLeague[2,3] and is the
						// one marked selected.
						int gcstatus = mGlobals.gameLeague[mGlobals.CurrentLiga-1,i];
						if (gcstatus == 1)
						{
							bLocked =  false;
						}
						
						if ( i == (mGlobals.CurreltLevel-1))
						{
							bSelected = true;
						}
		
						int starnum = mGlobals.gameLeagueStar[mGlobals.CurrentLiga-1,i];
						lbhelper.setLevelByLevelButtonState(bLocked,bSelected,starnum);
					}
					
					
				
				}
				
				
			}
						
			
			
		}
		
		
	}
	
	bool isLockedLevel(int levelNum)
	{
		// The same zero-based lookup as the level list. levelNum ranges from 1 to 10, and
		// CurrentLiga must already hold a valid league.
		int gcstatus = mGlobals.gameLeague[mGlobals.CurrentLiga-1,levelNum-1];
		// Any value other than 1 counts as locked.
		if (gcstatus == 1)
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Changes the panels only when the state differs from the last one applied, so handlers can
	/// set CurrentMenuState freely and the panels update on the next GUI pass. Each state shows one
	/// of the seven panels except PRACTICE, which hides them all. The load screen, download panel
	/// and message panel are not touched here.
	/// </summary>
	void UpdateGuiState()
	{
		if (OldCurrentMenuState !=  CurrentMenuState)
		{
			
			
			switch( (GameMenuState) CurrentMenuState)
			{
            case GameMenuState.MAIN_MENU:
				MainMenuPanel.SetActive(true);
				GameSelectPanel.SetActive(false);
				LeaguePanel.SetActive(false);
				OptionsPanel.SetActive(false);
				CreditsPanel.SetActive(false);
				LevelByLevelPanel.SetActive(false);
				CoinShopPanel.SetActive(false);
				
                break;
			
			case GameMenuState.GAME_SELECT:
				MainMenuPanel.SetActive(false);
				LeaguePanel.SetActive(false);
				OptionsPanel.SetActive(false);
				CreditsPanel.SetActive(false);
				LevelByLevelPanel.SetActive(false);
				GameSelectPanel.SetActive(true);
				CoinShopPanel.SetActive(false);
				break;
				
			case GameMenuState.CREDITS:
				MainMenuPanel.SetActive(false);
				GameSelectPanel.SetActive(false);
				LeaguePanel.SetActive(false);
				OptionsPanel.SetActive(false);
				LevelByLevelPanel.SetActive(false);
				CreditsPanel.SetActive(true);
				CoinShopPanel.SetActive(false);
				break;
				
			case GameMenuState.LEAGUE_PANEL:
				MainMenuPanel.SetActive(false);
				GameSelectPanel.SetActive(false);
				OptionsPanel.SetActive(false);
				CreditsPanel.SetActive(false);
				LevelByLevelPanel.SetActive(false);
				LeaguePanel.SetActive(true);
				CoinShopPanel.SetActive(false);
				break;
				
			case GameMenuState.LEVEL_BY_LEVEL:
				MainMenuPanel.SetActive(false);
				GameSelectPanel.SetActive(false);
				LeaguePanel.SetActive(false);
				OptionsPanel.SetActive(false);
				CreditsPanel.SetActive(false);
				LevelByLevelPanel.SetActive(true);
				CoinShopPanel.SetActive(false);
				break;
			case GameMenuState.OPTIONS:
				MainMenuPanel.SetActive(false);
				GameSelectPanel.SetActive(false);
				LeaguePanel.SetActive(false);
				CreditsPanel.SetActive(false);
				LevelByLevelPanel.SetActive(false);
				OptionsPanel.SetActive(true);
				CoinShopPanel.SetActive(false);
				break;
			case GameMenuState.PRACTICE:
				MainMenuPanel.SetActive(false);
				GameSelectPanel.SetActive(false);
				LeaguePanel.SetActive(false);
				CreditsPanel.SetActive(false);
				LevelByLevelPanel.SetActive(false);
				OptionsPanel.SetActive(false);
				CoinShopPanel.SetActive(false);
				break;
			case GameMenuState.COINSHOP:
				MainMenuPanel.SetActive(false);
				GameSelectPanel.SetActive(false);
				LeaguePanel.SetActive(false);
				CreditsPanel.SetActive(false);
				LevelByLevelPanel.SetActive(false);
				OptionsPanel.SetActive(false);
				CoinShopPanel.SetActive(true);
				break;
			}
			
			OldCurrentMenuState = CurrentMenuState;
		}
		

		
	}
	
	/// <summary>
	/// Opens the coin shop and remembers the current screen for BackToPrevScene.
	/// </summary>
	void OnCreditScreenButtonPressed()
	{
		backGameState = CurrentMenuState;
		this.CurrentMenuState =  (int)GameMenuState.COINSHOP;
	}
	
	
	void BackToPrevScene()
	{
		this.CurrentMenuState = backGameState;
	}
	
	/// <summary>
	/// Each buy button passes one fixed product ID to Globals.PurchaseProduct.
	/// </summary>
	void CoinshopBuyButton01()
	{
		mGlobals.PurchaseProduct("trucksim_np_coin_a");
	}
	void CoinshopBuyButton02()
	{
		mGlobals.PurchaseProduct("trucksim_np_coin_b");
	}
	void CoinshopBuyButton03()
	{
		mGlobals.PurchaseProduct("trucksim_np_coin_c");
	}
	
	/// <summary>
	/// With at least 25000 coins, sets LeagueLock slot 1 to 1 and spends the cost;
	/// UpdateLeagueSelector hides the lock on the next GUI pass. Otherwise it opens the coin shop
	/// and remembers the league screen for the way back. The next three handlers do the same for
	/// slots 2, 3 and 4.
	/// </summary>
	void OnClickTankerLockButton()
	{
		if (mGlobals.userCoinNum >= LIGA_UNLOCK_COST)
		{
			mGlobals.LeagueLock[1] = 1;	
			mGlobals.SpendTapPoints(LIGA_UNLOCK_COST);
		}else
		{
			backGameState = CurrentMenuState;
			this.CurrentMenuState =  (int)GameMenuState.COINSHOP;
		}
	}
	
	void OnClickDeliveryLockButton()
	{
		if (mGlobals.userCoinNum >= LIGA_UNLOCK_COST)
		{
			mGlobals.LeagueLock[2] = 1;	
			mGlobals.SpendTapPoints(LIGA_UNLOCK_COST);
		}else
		{
			backGameState = CurrentMenuState;
			this.CurrentMenuState =  (int)GameMenuState.COINSHOP;
		}
		
		
	}
		
	void OnLongTruckLockButtonClick()
	{
		if (mGlobals.userCoinNum >= LIGA_UNLOCK_COST)
		{
			mGlobals.LeagueLock[3] = 1;	
			mGlobals.SpendTapPoints(LIGA_UNLOCK_COST);
		}else
		{
			backGameState = CurrentMenuState;
			this.CurrentMenuState =  (int)GameMenuState.COINSHOP;
		}
		
		
	}
	

	void OnLockXXLButtonClick()
	{
		if (mGlobals.userCoinNum >= LIGA_UNLOCK_COST)
		{
			mGlobals.LeagueLock[4] = 1;	
			mGlobals.SpendTapPoints(LIGA_UNLOCK_COST);
		}else
		{
			backGameState = CurrentMenuState;
			this.CurrentMenuState =  (int)GameMenuState.COINSHOP;
		}
		
		
	}
	
	
	
	
}
