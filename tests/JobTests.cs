/*
 * Drives the menu scene through whole user jobs and checks the results. Each test sends commands,
 * steps frames or calls the plug-in report hooks, then checks the shared Globals object, which
 * objects are active, the scene state string and the captured log. Every test starts from the
 * fresh scene that the base constructor builds, on an empty save folder. Some tests restart on the
 * same save file to see what persisted. Plug-in and analytics calls are checked only through the
 * exact text they leave in the log.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of JOBS.md, driven from the start.</summary>
public class JobTests : MenuTest
{
	[Fact]
	public void StartUpWritesAFreshSaveInitialisesThePlugInsAndShowsTheMainMenu()
	{
		// The save folder starts empty, so this file was written by the start-up run in the
		// constructor.
		Assert.True(File.Exists(saveFile));
		// A fresh save unlocks only the first of the five leagues. The loop then shows that the
		// first level of each league is open, and level two of league one stays closed.
		Assert.Equal(new int[] { 1, 0, 0, 0, 0 }, globals.LeagueLock);
		for (int k = 0; k < 5; k++)
			Assert.Equal(1, globals.gameLeague[k, 0]);
		Assert.Equal(0, globals.gameLeague[0, 1]);
		// Contains proves only that each call happened, not the order of the calls.
		foreach (string call in new string[] { "AdMobAndroid.init", "FlurryAndroid.onStartSession", "CBBinding.init", "GoogleIAB.init", "TapjoyPlugin.RequestTapjoyConnect", "GoogleIAB.queryInventory", "AdMobAndroid.createBanner" })
			Assert.Contains(call, Log);
		Assert.True(globals.IsBillingSupported);
		Assert.True(Shown("MainMenuPanel"));
		Assert.False(Shown("OptionsPanel"));
	}

	[Fact]
	public void ScreensOpenAndCloseAndBackLeadsHomeThenQuits()
	{
		// Credits open from options, and closing them returns to options rather than to the main
		// menu.
		Press("OnClick_Options", "OpenCredits");
		Assert.True(Shown("CreditsPanel"));
		Press("CreditsClose");
		Assert.True(Shown("OptionsPanel"));
		Press("OptionsClose", "OnClick_Play");
		Assert.True(Shown("GameSelectPanel"));
		// Escape from the league panel goes back one step, to game selection.
		Press("OnClick_Gspanel_League", "Escape");
		Assert.Equal("GAME_SELECT", scene.State);
		// Deleting the save first proves that the Escape back to the main menu writes it again.
		File.Delete(saveFile);
		Press("Escape");
		Assert.True(Shown("MainMenuPanel"));
		Assert.True(File.Exists(saveFile));
		Assert.Contains("ShowPlayHavenPlacement [main_menu]", Log);
		// Escape from options or credits lands on the main menu. Only an Escape on the main menu
		// itself quits and ends the analytics session.
		Press("OnClick_Options", "Escape");
		Assert.Equal("MAIN_MENU", scene.State);
		Press("OpenCredits", "Escape");
		Assert.Equal("MAIN_MENU", scene.State);
		Press("Escape");
		Assert.True(Engine.hasQuit);
		Assert.Contains("FlurryAndroid.onEndSession", Log);
	}

	[Fact]
	public void OptionsShowTheStoredChoicesSetTheVolumesAndBackSavesThem()
	{
		// Slider values run from 0 to 1. Music is stored as 0.4 × 100 = 40, while the audio
		// sources take 0.4 directly.
		Press("OnClick_Options", "AcceleratorOn", "RightContollOn", "slide Slider_sen 0.3", "slide Slider_music 0.4", "slide Slider_sfx 0.4");
		Assert.True(SwitchOn("acceleratorOnOF"));
		Assert.False(SwitchOn("kormanyOnOf"));
		Assert.False(SwitchOn("LeftControl"));
		Assert.True(SwitchOn("RightControl"));
		Assert.Equal(0.3f, globals.accSenssitivity);
		Assert.Equal(40.0f, globals.MusicValue, 3);
		Assert.Equal(0.4f, scene.menu.mainMusic.volume, 3);
		Assert.Equal(0.4f, globals.GetComponent<AudioSource>().volume, 3);
		// After one frame the slider has been refreshed from the stored value: 70 / 100 = 0.7.
		globals.SoundFxValue = 70;
		Frames(1);
		Assert.Equal(0.7f, GameObject.Find("Slider_sfx").GetComponent<UISlider>().sliderValue, 3);
		Press("Escape");
		// The Escape above saved, so this restart shows what persists. The controls and volumes
		// come back, but sensitivity returns as 0.5, not the 0.3 set above.
		Restart();
		Assert.True(globals.player_EnableAccelerator);
		Assert.False(globals.player_leftControl);
		Assert.Equal(40.0f, globals.MusicValue, 3);
		Assert.Equal(70.0f, globals.SoundFxValue);
		Assert.Equal(0.5f, globals.accSenssitivity);
		Press("OnClick_Options", "KormanyOn", "LeftControlOn");
		Assert.True(SwitchOn("kormanyOnOf"));
		Assert.True(SwitchOn("LeftControl"));
		Assert.Equal(0.4f, GameObject.Find("Slider_music").GetComponent<UISlider>().sliderValue, 3);
	}

	[Fact]
	public void GameModeOpensTheLeaguePanelInLeagueOrPracticeMode()
	{
		// The analytics event carries the control settings current at the click, so changing them
		// between clicks changes the logged fields.
		globals.player_EnableAccelerator = true;
		Press("OnClick_Play", "OnClick_Gspanel_League");
		Assert.True(Shown("LeaguePanel"));
		Assert.False(globals.bPracticeModeEnabled);
		Assert.Contains("ShowPlayHavenPlacement [truck_selector]", Log);
		Assert.Contains("logEvent: driverleague_click control=accelerator hand=right", Log);
		globals.player_leftControl = false;
		Press("Escape", "OnClick_Gspanel_practice");
		Assert.True(globals.bPracticeModeEnabled);
		Assert.Contains("logEvent: practice_click control=accelerator hand=left", Log);
	}

	[Fact]
	public void TheLeaguePanelDimsPacksNotDownloadedAndLocksLeaguesInLeagueModeOnly()
	{
		// Marking the first pack as loaded (3) keeps the novice button at full colour, and
		// unlocking index 2 opens delivery. The tanker pack is neither loaded nor unlocked, so it
		// is dimmed to 0.4 and sits behind a coin lock with its collider off.
		globals.loadedgameLeague[0] = 3;
		globals.LeagueLock[2] = 1;
		Press("OnClick_Play", "OnClick_Gspanel_League");
		Assert.Equal(1.0f, Colour("NoviceButton"));
		Assert.Equal(0.4f, Colour("TankerButton"));
		Assert.True(Shown("Lock_tanker_Coin"));
		Assert.False(Collider("TankerButton"));
		Assert.False(Shown("Lock_delivery"));
		Assert.True(Collider("DeliveryButton"));
		// In practice mode neither rule applies: the tanker button is full colour and the XXL lock
		// is hidden.
		Press("Escape", "OnClick_Gspanel_practice");
		Assert.Equal(1.0f, Colour("TankerButton"));
		Assert.False(Shown("Lock_longxx"));
		Assert.True(Collider("XXLButton"));
	}

	[Fact]
	public void PickingALeagueDownloadsItsPackThenOpensItsLevelList()
	{
		Press("OnClick_Play", "OnClick_Gspanel_League");
		// Sending the message directly and stepping one frame catches the download while it runs.
		// Escape is then ignored, and the novice button stays disabled.
		scene.menu.gameObject.SendMessage("OnMode_Novice");
		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal("LEAGUE_PANEL", scene.State);
		Assert.True(Shown("DownloadPanel"));
		Assert.False(Collider("NoviceButton"));
		// Run lets the download finish. The pack is marked as loaded (3), and the level list opens
		// with the league's title, description and truck image.
		scene.Run();
		Assert.Equal("LEVEL_BY_LEVEL", scene.State);
		Assert.False(Shown("DownloadPanel"));
		Assert.Equal(3, globals.loadedgameLeague[0]);
		Assert.Equal("Novice league - select your level to play", scene.menu.currleagueName.text);
		Assert.StartsWith("Speedy", scene.menu.currleagueDesc.text);
		Assert.Equal("truck_small_speedy", scene.menu.currLeagueImage.spriteName);
		// Back on the league panel, the novice button is no longer dimmed because its pack is
		// loaded.
		Press("Escape");
		Assert.Equal("LEAGUE_PANEL", scene.State);
		Assert.Equal(1.0f, Colour("NoviceButton"));
	}

	[Fact]
	public void TheLevelListShowsLocksAndStarsAndStartsOnlyAnOpenLevel()
	{
		// Two stars on level 1 light star slots 0 and 1 but not slot 2.
		globals.gameLeagueStar[0, 0] = 2;
		Press("OnClick_Play", "OnClick_Gspanel_League", "OnMode_Novice");
		Assert.False(Level(1).LockImage.activeSelf);
		Assert.True(Level(1).SelectedImage.activeSelf);
		Assert.True(Level(1).Stars[1].activeSelf);
		Assert.False(Level(1).Stars[2].activeSelf);
		Assert.False(Level(2).LockImage.activeSelf);
		Assert.False(Level(2).SelectedImage.activeSelf);
		Assert.True(Level(3).LockImage.activeSelf);
		// Clicking locked level 3 changes nothing: the current level stays 1 and the list stays
		// open.
		Press("Level3Click");
		Assert.Equal(1, globals.CurreltLevel);
		Assert.True(Shown("LevelByLevelPanel"));
		// Level 2 is open, so its click shows the load screen, and Run ends in that level's scene.
		// The scene name pads the level number to two digits.
		scene.menu.gameObject.SendMessage("Level2Click");
		Engine.Frame();
		Assert.True(Shown("Loadscreen"));
		scene.Run();
		Assert.Contains("logEvent: truck1_level_2_start", Log);
		Assert.Equal("liga1_level02", Engine.loadedScene);
	}

	[Fact]
	public void PracticeModeLoadsThePracticeSceneWithoutADownload()
	{
		// XXL in practice mode sets league 4 and loads the practice scene, with no pack request in
		// the log.
		Press("OnClick_Play", "OnClick_Gspanel_practice", "OnMode_Long");
		Assert.Equal("liga0_practice", Engine.loadedScene);
		Assert.Equal(4, globals.CurrentLiga);
		Assert.DoesNotContain("WWW", Log);
	}

	[Fact]
	public void UnlockingALeagueSpendsItsCoinsOrOpensTheShop()
	{
		// 25000 coins are enough for the tanker unlock, which leaves 0 and spends the same amount
		// on the offer wall. A balance of 24999 does not unlock XXL; the coin shop opens instead.
		globals.userCoinNum = 25000;
		Press("OnClick_Play", "OnClick_Gspanel_League", "OnClickTankerLockButton");
		Assert.Equal(1, globals.LeagueLock[1]);
		Assert.Equal(0, globals.userCoinNum);
		Assert.Contains("TapjoyPlugin.SpendTapPoints: 25000", Log);
		Assert.False(Shown("Lock_tanker"));
		Assert.True(Collider("TankerButton"));
		globals.userCoinNum = 24999;
		Press("OnLockXXLButtonClick");
		Assert.Equal(0, globals.LeagueLock[4]);
		Assert.True(Shown("CoinShopPanel"));
		Press("BackToPrevScene");
		Assert.Equal("LEAGUE_PANEL", scene.State);
	}

	[Fact]
	public void TheCoinShopBuysThroughGooglePlayAndTheStandInAnswersUnpaid()
	{
		// Every purchase here reports failure, so no coins are credited, and back returns to the
		// main menu, where the shop was opened.
		Press("OnCreditScreenButtonPressed");
		Assert.True(Shown("CoinShopPanel"));
		Press("CoinshopBuyButton01", "CoinshopBuyButton03");
		Assert.Contains("GoogleIAB.purchaseProduct: trucksim_np_coin_a", Log);
		Assert.Contains("GoogleIAB.purchaseProduct: trucksim_np_coin_c", Log);
		Assert.Contains("purchaseFailedEvent: ", Log);
		Assert.Equal(0, globals.userCoinNum);
		Press("BackToPrevScene");
		Assert.True(Shown("MainMenuPanel"));
	}

	[Fact]
	public void FreeCoinsOpenTheOfferWallAndTapjoyPointsSyncBothWays()
	{
		// A view-opened report sets the full-screen flag, and opening the offer wall clears it
		// again.
		TapjoyPlugin.ReportViewOpened();
		Assert.True(globals.openingFullScreenAd);
		Press("OnFreeCoinButtonClicked");
		Assert.Contains("TapjoyPlugin.ShowOffersWithCurrencyID", Log);
		Assert.False(globals.openingFullScreenAd);
		// A remote balance of 1500 against a local 1000 sets coins to 1500 and logs 500 earned. A
		// remote balance of 1200 against the local 1500 keeps 1500 and awards the 300 difference
		// remotely.
		globals.userCoinNum = 1000;
		TapjoyPlugin.ReportTapPoints(1500);
		Assert.Equal(1500, globals.userCoinNum);
		Assert.Contains("logEvent: CurrencyEarned points=500", Log);
		TapjoyPlugin.ReportTapPoints(1200);
		Assert.Equal(1500, globals.userCoinNum);
		Assert.Contains("TapjoyPlugin.AwardTapPoints: 300", Log);
	}

	[Fact]
	public void AnInterstitialFallsBackToChartboostThenRestsAMinuteAndNeverShowsOnceCoinsAreBought()
	{
		// The launch interstitial starts a rest period. 1800 frames later the truck selector
		// placement is still held back, but after 3600 frames the main menu placement shows. Once
		// coins are bought, another 3600 frames bring no second main menu interstitial.
		Assert.Contains("CBBinding.showInterstitial: game_launch", Log);
		Frames(1800);
		Press("OnClick_Play", "OnClick_Gspanel_League");
		Assert.DoesNotContain("showInterstitial: truck_selector", Log);
		Frames(1800);
		Press("Escape", "Escape");
		Assert.Contains("CBBinding.showInterstitial: main_menu", Log);
		Frames(3600);
		AdMobAndroidManager.ReportInterstitialDismissed();
		Assert.True(globals.bEnableTimer);
		AdMobAndroidManager.ReportInterstitialFailed("no fill");
		Assert.True(globals.bCharboostFailed);
		globals.bCoinBuyed = true;
		Frames(3600);
		Press("OnClick_Options", "Escape");
		Assert.Equal(1, Count("showInterstitial: main_menu"));
	}

	[Fact]
	public void PauseSavesAndResumeShowsAnAdAndAsksForPoints()
	{
		// Pause rewrites the deleted save. The resume adds a second points request to the one made
		// at start-up.
		File.Delete(saveFile);
		Press("pause");
		Assert.True(File.Exists(saveFile));
		Press("resume");
		Assert.Contains("ShowPlayHavenPlacement [app_resume]", Log);
		Assert.Contains("FlurryAndroid.logEvent: app_resume", Log);
		Assert.Equal(2, Count("TapjoyPlugin.GetTapPoints"));
	}

	[Fact]
	public void LevelResultsKeepTheBestStarsRateTimesAndOpenLevels()
	{
		// Two stars followed by one keeps the best, 2, in league index 1, level index 7.
		globals.CurrentLiga = 2;
		globals.CurreltLevel = 8;
		globals.SetStars(2);
		globals.SetStars(1);
		Assert.Equal(2, globals.gameLeagueStar[1, 7]);
		Frames(1);
		// After a frame, entries 8 and 9 of that league are open, while entry 1 stays closed.
		Assert.Equal(1, globals.gameLeague[1, 8]);
		Assert.Equal(1, globals.gameLeague[1, 9]);
		Assert.Equal(0, globals.gameLeague[1, 1]);
		// Bounds (60, 40, 20) for league 2, level 8. A time of 20 meets the third bound and earns
		// 3 stars, 30 is within 40 and earns 2, 50 is within 60 and earns 1, and 61 exceeds every
		// bound and earns 0.
		globals.gameLeagueSpeed[17] = new Vector3(60, 40, 20);
		Assert.Equal(3, globals.GetSpeedStar(20));
		Assert.Equal(2, globals.GetSpeedStar(30));
		Assert.Equal(1, globals.GetSpeedStar(50));
		Assert.Equal(0, globals.GetSpeedStar(61));
		// Enabling all levels sets every entry of every league to open.
		globals.EnableAllLevel();
		Assert.All(globals.gameLeague.Cast<int>(), level => Assert.Equal(1, level));
		globals.StartBgEffect();
		Assert.True(globals.bgEffect.isPlaying);
		globals.StopBgEffect();
		Assert.False(globals.bgEffect.isPlaying);
	}

	[Fact]
	public void ReturningFromALevelOpensItsLeaguesLevelListOrTheLeaguePanel()
	{
		// The hook runs before the first frame, so start-up sees a return from league 3, level 4,
		// with its pack marked as loaded. It reopens that league's level list and requests the
		// pack again.
		Restart(g => { g.bNextlevelreturn = true; g.CurrentLiga = 3; g.CurreltLevel = 4; g.loadedgameLeague[2] = 3; });
		Assert.Equal("LEVEL_BY_LEVEL", scene.State);
		Assert.True(Level(1).SelectedImage.activeSelf);
		Assert.Equal("truck_small_expressrunner", scene.menu.currLeagueImage.spriteName);
		Assert.Contains("WWW.LoadFromCacheOrDownload: https://assets.truckgame.example/liga03.unity3d", Log);
		// The league-return flag sends start-up to the league panel and is cleared there.
		Restart(g => g.bNextLigaReturn = true);
		Assert.Equal("LEAGUE_PANEL", scene.State);
		Assert.False(globals.bNextLigaReturn);
		// Building the menu scene while a level is loaded must not end the analytics session.
		Application.LoadLevel("liga1_level01");
		new MenuScene();
		Assert.DoesNotContain("FlurryAndroid.onEndSession", Log);
	}

	[Fact]
	public void MoreGamesOpensTheStorePageAndShadowTogglesTheQuality()
	{
		Press("OnClick_MoreGame");
		Assert.Contains("Application.OpenURL: https://play.google.com/store/", Log);
		Assert.Contains("logEvent: moregames_click", Log);
		// Each shadow toggle switches the quality level between 1 and 3.
		Press("DisableShadow");
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Press("DisableShadow");
		Assert.Equal(3, QualitySettings.GetQualityLevel());
	}
}
