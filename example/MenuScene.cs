using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The main-menu scene as the Unity editor holds it, built in code: the objects that the scripts look up
/// by name, and the fields that they expect wired. The start and the tests drive it.
/// </summary>
public class MenuScene
{
	public readonly Globals globals;
	public readonly MainMenu menu;

	public MenuScene()
	{
		// Global comes first, as the scene loads it, so that MainMenu.Start finds it.
		GameObject global = new GameObject("Global");
		global.AddComponent<AudioSource>();
		globals = global.AddComponent<Globals>();

		GameObject main = new GameObject("Main");
		menu = main.AddComponent<MainMenu>();
		menu.mainMusic = main.AddComponent<AudioSource>();

		menu.MainMenuPanel = Child(null, "MainMenuPanel");
		menu.GameSelectPanel = Child(null, "GameSelectPanel");
		menu.CreditsPanel = Child(null, "CreditsPanel");
		menu.CoinShopPanel = Child(null, "CoinShopPanel");
		menu.Loadscreen = Child(null, "Loadscreen");
		menu.Loadscreen.SetActive(false);

		GameObject league = menu.LeaguePanel = Child(null, "LeaguePanel");
		LigaSelectorHelper liga = league.AddComponent<LigaSelectorHelper>();
		liga.NoviceButton = LeagueButton(league, "NoviceButton");
		liga.TankerButton = LeagueButton(league, "TankerButton");
		liga.DeliveryButton = LeagueButton(league, "DeliveryButton");
		liga.LongButton = LeagueButton(league, "LongButton");
		liga.XXLButton = LeagueButton(league, "XXLButton");
		menu.Lock_tanker = Child(league, "Lock_tanker");
		menu.Lock_tanker_Coin = Child(league, "Lock_tanker_Coin");
		menu.Lock_delivery = Child(league, "Lock_delivery");
		menu.Lock_delivery_Coin = Child(league, "Lock_delivery_Coin");
		menu.Lock_long = Child(league, "Lock_long");
		menu.Lock_long_Coin = Child(league, "Lock_long_Coin");
		menu.Lock_longxx = Child(league, "Lock_longxx");
		menu.Lock_longxx_Coin = Child(league, "Lock_longxx_Coin");
		Child(league, "alsoFelirat").AddComponent<UILabel>();

		GameObject levels = menu.LevelByLevelPanel = Child(null, "LevelByLevelPanel");
		menu.currleagueName = Child(levels, "currleagueName").AddComponent<UILabel>();
		menu.currleagueDesc = Child(levels, "currleagueDesc").AddComponent<UILabel>();
		menu.currLeagueImage = Child(levels, "currLeagueImage").AddComponent<UISlicedSprite>();
		for (int i = 1; i <= 10; i++)
		{
			GameObject level = Child(levels, "Level" + i);
			LevelByLevelButtonHelper helper = level.AddComponent<LevelByLevelButtonHelper>();
			helper.LockImage = Child(level, "Lock");
			helper.SelectedImage = Child(level, "Selected");
			helper.Stars = new GameObject[] { Child(level, "Star1"), Child(level, "Star2"), Child(level, "Star3") };
		}

		GameObject options = menu.OptionsPanel = Child(null, "OptionsPanel");
		foreach (string slider in new string[] { "Slider_sen", "Slider_music", "Slider_sfx" })
			Child(options, slider).AddComponent<UISlider>();
		foreach (string swich in new string[] { "acceleratorOnOF", "kormanyOnOf", "LeftControl", "RightControl" })
		{
			GameObject go = Child(options, swich);
			SwichImage image = go.AddComponent<SwichImage>();
			image.OnImage = Child(go, "On");
			image.OffImage = Child(go, "Off");
		}

		menu.DownloadPanel = Child(null, "DownloadPanel");
		Child(menu.DownloadPanel, "DProgressBar").AddComponent<UISlider>();
		menu.DownloadPanel.SetActive(false);

		menu.MessagePanel = Child(null, "MessagePanel");
		menu.MSGHelper = menu.MessagePanel.AddComponent<MessageBoxHelper>();
		menu.MSGHelper.MessageLabel = Child(menu.MessagePanel, "MessageLabel").AddComponent<UILabel>();
		menu.MessagePanel.SetActive(false);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	static GameObject LeagueButton(GameObject panel, string name)
	{
		GameObject button = Child(panel, name);
		button.AddComponent<UIImageButton>().target = button.AddComponent<UIWidget>();
		button.AddComponent<BoxCollider>();
		return button;
	}

	/// <summary>The menu state by name.</summary>
	public string State
	{
		get { return Enum.GetName(typeof(MainMenu).GetNestedType("GameMenuState", BindingFlags.NonPublic), menu.CurrentMenuState); }
	}

	/// <summary>
	/// One line of input: a MainMenu handler's name (a button press), Escape (the Back key), "slide
	/// SLIDER VALUE", pause or resume. Then the frames run until no coroutine is left.
	/// </summary>
	public void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		if (words[0] == "Escape")
			Engine.PressKey(KeyCode.Escape);
		else if (words[0] == "pause" || words[0] == "resume")
			Engine.Pause(words[0] == "pause");
		else if (words[0] == "slide")
		{
			GameObject slider = GameObject.Find(words[1]);
			if (!slider)
			{
				Console.WriteLine(words[1] + " is not on the screen");
				return;
			}
			slider.GetComponent<UISlider>().sliderValue = float.Parse(words[2], CultureInfo.InvariantCulture);
			menu.gameObject.SendMessage("OnSliderChange" + words[1].Substring("Slider_".Length));
		}
		else
		{
			// A touch can't reach a league button whose collider is off.
			GameObject button = words[0].StartsWith("OnMode_") ? GameObject.Find(words[0].Substring("OnMode_".Length) + "Button") : null;
			if (button && !button.GetComponent<BoxCollider>().enabled)
			{
				Console.WriteLine(button.name + "'s collider is off: the press does not get through");
				return;
			}
			menu.gameObject.SendMessage(words[0]);
		}
		Run();
	}

	/// <summary>
	/// Runs at least three frames, enough for a level start to reach its scene load, then on until no
	/// coroutine is left, a quit or a scene load, at most a thousand.
	/// </summary>
	public void Run()
	{
		for (int frame = 0; frame < 1000 && !Engine.hasQuit && Engine.loadedScene == null; frame++)
		{
			Engine.Frame();
			if (frame >= 2 && Engine.runningCoroutines == 0)
				break;
		}
	}
}
